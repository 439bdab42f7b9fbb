// Stand-in for the start-up code that Android's build and runtime give an app: the process
// entry point, which hands this app to the phone, whose screen and commands are on the console.
static class DeviceStart
{
    static int Main(string[] args) => AndroidDevice.AndroidPhone.Run(typeof(DeviceStart).Assembly, args);
}
