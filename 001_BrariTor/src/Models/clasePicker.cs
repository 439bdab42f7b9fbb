/*
 * Pairs a string Key with a string Value.
 */
namespace BrariTor.Models
{
    public class clasePicker
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
