/*
 * Declares an asynchronous save of a byte array under a file name, returning a string.
 */
using System.Threading.Tasks;

namespace BrariTor.Interfaces
{
    public interface ISaveFile
    {
        Task<string> SaveFiles(string filename, byte[] bytes);
    }
}
