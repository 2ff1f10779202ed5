/*
 * Declares access to a signature tree, a wrapper around its root namespace node.
 */
using JetBrains.Common.Util.SignatureTree;

namespace JetBrains.dotTrace.SnapShotApi.SignatureTree
{
  public interface ISignaturesProvider
  {
    SignatureTree Tree { get; }
  }

  public sealed class SignatureTree
  {
    public SignatureTree(INamespaceTreeNode root) { Root = root; }

    public INamespaceTreeNode Root { get; }
  }
}
