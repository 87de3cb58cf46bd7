/*
 * Declares one named string value, with a flag marking application parameters.
 */
namespace MINEVEX.Core.CMC
{
    public interface IParameter
    {
        bool IsApplication { get; set; }
        string Name { get; set; }
        string Value { get; set; }
    }
}
