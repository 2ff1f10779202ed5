// Stand-in for the maker's metadata reader: what is known of an assembly's debug information.
namespace JetBrains.Metadata.Debug.Pdb
{
  public interface IDebugAssemblyInfo
  {
    /// <summary>
    /// Whether the assembly names the signature of its symbol file, by which a server finds it.
    /// </summary>
    bool HasSignature();
  }
}
