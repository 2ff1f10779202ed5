/*
 * Opens a snapshot file in the constructor, reads its info and call tree sections, and keeps the
 * call tree as a flat list of nodes whose offsets pair each record's index with the call tree
 * section's position. Function ids are indices into a name list built while reading, so nodes of
 * one name share an id. The snapshot registers itself in its own component container, through
 * which snapshot components are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using JetBrains.Application.Components;
using JetBrains.Application.Progress;
using JetBrains.Common.Util.Metadata;
using JetBrains.DotTrace.DalInterface.Common;
using JetBrains.DotTrace.DalInterface.Performance.CallTree;
using JetBrains.Common.Util.Snapshot;
using JetBrains.dotTrace.SnapShotApi.Nodes;
using JetBrains.dotTrace.SnapShotApi.Signatures;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Profiler.Snapshot.Performance.Sections;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Profiler.Snapshot.Storage.Sections;
using JetBrains.Util;

namespace JetBrains.dotTrace.SnapShotApi.Performance
{
  /// <summary>
  /// An opened performance snapshot: its sections as stored, the program it profiled and its call
  /// tree, whose nodes of one name share a function id.
  /// </summary>
  public class PerformanceSnapshot : ISnapshot
  {
    [CanBeNull] private readonly string myPresentableName;
    /// <summary>
    /// Index 0 is taken by &lt;Root&gt;, so the first other name read gets id 1.
    /// </summary>
    private readonly List<string> myFunctionNames = new List<string> {"<Root>"};

    public PerformanceSnapshot([NotNull] Lifetime lifetime, [NotNull] FileSystemPath indexFile, [CanBeNull] string presentableName,
      [CanBeNull] ComponentContainer parent)
    {
      IndexFile = indexFile;
      LastSavedLocation = indexFile;
      myPresentableName = presentableName;
      // FileShare.Read with Delete lets other handles read or delete the file while it is open
      // here.
      using (var storage = SnapshotUtil.Open(indexFile, System.IO.FileShare.Read | System.IO.FileShare.Delete, StreamType.UserStream))
      {
        RawSnapshot = storage;
        var info = storage.Sections.FirstOrDefault(s => s.Type == ExecutionSectionType.Info);
        // Without an info section an empty info object is used, so Info is never null.
        Info = info == null ? new SnapshotInfoSection() : SnapshotInfoSection.Read(info);
        var callTree = storage.Sections.FirstOrDefault(s => s.Type == ExecutionSectionType.CallTree);
        if (callTree != null)
        {
          CallTree = new CallTreeSection(callTree, CallTreeSection.CurrentVersion);
          // The call tree section's position in the stored section list becomes the second part of
          // every node offset.
          var number = storage.Sections.ToList().IndexOf(callTree);
          // Each record's list index becomes its offset and its Parent index its parent offset,
          // and its name is turned into a function id.
          Nodes = CallTree.Nodes.Select((record, i) => new CallTreeSectionNode(CallTreeSectionOffset.Construct(i, number),
            CallTreeSectionOffset.Construct(record.Parent, number), IdOf(record.Name), record)).ToList();
        }
      }
      Environment = new EnvironmentSection(Info);
      ComponentContainer = new ComponentContainer(lifetime, "Snapshot " + indexFile.Name, parent);
      // Registering the snapshot lets components built in this container receive it.
      ComponentContainer.RegisterInstance(this);
    }

    public FileSystemPath IndexFile { get; }
    public FileSystemPath LastSavedLocation { get; private set; }
    public ComponentContainer ComponentContainer { get; }
    public StorageSnapshot RawSnapshot { get; }
    public SnapshotInfoSection Info { get; }
    public EnvironmentSection Environment { get; }

    /// <summary>
    /// Null when the file has no call tree section; Nodes then stays empty.
    /// </summary>
    [CanBeNull]
    public CallTreeSection CallTree { get; }

    /// <summary>
    /// The call tree's nodes as stored, in preorder.
    /// </summary>
    public IReadOnlyList<CallTreeSectionNode> Nodes { get; } = new CallTreeSectionNode[0];

    /// <summary>
    /// Compares the stored profiling type name exactly, case included.
    /// </summary>
    public bool IsSamplingMode => Info.ProfilingType == "Sampling";

    /// <summary>
    /// The unit of the call tree's times.
    /// </summary>
    public string TimeResolution => "Microseconds";

    /// <summary>
    /// Falls back to the file name without extension when the given name is null or empty.
    /// </summary>
    public string PresentableName() => string.IsNullOrEmpty(myPresentableName) ? IndexFile.NameWithoutExtension : myPresentableName;

    public void LockWithMe(FileSystemPath savedLocation) => LastSavedLocation = savedLocation;

    /// <summary>
    /// An id past the end of the name list gives an &lt;Unknown&gt; signature instead of throwing.
    /// </summary>
    public FunctionSignature GetSignature(FunctionId id) => new FunctionSignature(id.Value < myFunctionNames.Count ? myFunctionNames[(int) id.Value] : "<Unknown>");

    public List<CallTreeSectionNode> LoadAllNodes(FunctionId id, object thread, IProgressIndicator progress) => Nodes.Where(n => n.FunctionId == id).ToList();

    /// <summary>
    /// The stored node at the offset; a missing one is an error of the caller.
    /// </summary>
    public CallTreeSectionNode LoadFunctionNode(CallTreeSectionOffset offset) =>
      Nodes.FirstOrDefault(n => n.Offset.CompareTo(offset) == 0) ?? throw new ArgumentOutOfRangeException(nameof(offset), offset.ToString());

    /// <summary>
    /// Reads every node of every function; fails on a node whose parent is missing.
    /// </summary>
    public void EnumerateAllFunctions(IProgressIndicator progress)
    {
      progress.Start(Nodes.Count);
      foreach (var node in Nodes)
      {
        // Only a parent index past the end fails; negative parents mark roots and pass.
        if (node.Record.Parent >= Nodes.Count) throw new InvalidOperationException($"Node {node.Offset} has no parent {node.Record.Parent}");
        progress.Advance();
      }
    }

    /// <summary>
    /// The nodes of the function under the root's stored nodes, the root's own included.
    /// </summary>
    public int CalcNodesUnderTheRoot(ICallTreeNode<IMeasureNode> root, FunctionId id, bool countRoot)
    {
      // Seeds the set with the root's own offsets; one forward pass then reaches the whole subtree
      // only if every parent comes before its children, as preorder gives. Example: with root 2,
      // children 3 and 4 and grandchild 5 under 3, the pass adds 3, 4 and 5 in turn.
      var under = new HashSet<long>(root.GetStorageNodes().Select(n => n.Offset.Offset));
      var count = 0;
      foreach (var node in Nodes)
      {
        if (node.Record.Parent >= 0 && under.Contains(node.Record.Parent)) under.Add(node.Offset.Offset);
        if (under.Contains(node.Offset.Offset) && node.FunctionId == id) count++;
      }
      return count;
    }

    public int CountNodesUnderAllRoots(FunctionId id) => Nodes.Count(n => n.FunctionId == id);

    private FunctionId IdOf(string name)
    {
      // A linear search over the names read so far, so reading n distinct names takes on the order
      // of n² comparisons.
      var index = myFunctionNames.IndexOf(name);
      if (index < 0)
      {
        index = myFunctionNames.Count;
        myFunctionNames.Add(name);
      }
      return FunctionId.Create((uint) index);
    }
  }
}
