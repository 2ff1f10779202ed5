/*
 * Loads a snapshot's saved states and lets the caller read, add, delete and reorder them. After
 * each of those changes, or any label edit, it writes the whole list back to the states file. The
 * constructor parses the file, and AddState builds each entry and ties Save to its label.
 * SelectedIndex is adjusted so that it keeps pointing at the same state when items are removed or
 * moved.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.Util;

namespace JetBrains.DotTrace.Features.ShellComponents.Local
{
  /// <summary>
  /// The saved states of one snapshot, kept beside it in the file "snapshot.states": each state is a
  /// line "# label" followed by the filters of its history, one a line.
  /// </summary>
  public class MultipleStateFileGroup
  {
    private readonly List<State> myStates = new List<State>();
    private FileSystemPath myFile;

    private sealed class State
    {
      public IProperty<string> Label;
      public List<string> Filters = new List<string>();
    }

    public MultipleStateFileGroup(FileSystemPath snapshot)
    {
      myFile = StatesFile(snapshot);
      if (!myFile.ExistsFile) return;
      // Empty lines, and any lines before the first "# " line, are dropped.
      foreach (var line in File.ReadAllLines(myFile.FullPath))
        if (line.StartsWith("# ")) AddState(line.Substring(2));
        else if (line.Length > 0 && myStates.Count > 0) myStates[myStates.Count - 1].Filters.Add(line);
    }

    /// <summary>
    /// The number of saved states.
    /// </summary>
    public int NumFiles => myStates.Count;

    public int SelectedIndex { get; set; }

    /// <summary>
    /// Grows the list with default labels up to index. With one state, index 2 adds "State 2" and
    /// "State 3", and these are not written until a later Save.
    /// </summary>
    public IProperty<string> GetLabelByIndex(int index)
    {
      while (myStates.Count <= index) AddState($"State {myStates.Count + 1}");
      return myStates[index].Label;
    }

    public IReadOnlyList<string> GetFilters(int index) => index < myStates.Count ? myStates[index].Filters : new List<string>();

    /// <summary>
    /// Adds a state after the others: a copy of the selected one, or an empty one.
    /// </summary>
    public void PrepareNextState(bool cloneCurrent)
    {
      // Makes sure the selected state exists before it is cloned below.
      GetLabelByIndex(SelectedIndex);
      var state = AddState($"State {myStates.Count + 1}");
      if (cloneCurrent) state.Filters.AddRange(myStates[SelectedIndex].Filters);
      Save();
    }

    public void DeleteItem(int index)
    {
      if (index >= myStates.Count) return;
      myStates.RemoveAt(index);
      // Example: with three states and 2 selected, deleting 0 gives 1. Deleting 2 also gives 1,
      // because 2 is now past the end.
      if (SelectedIndex > index || SelectedIndex >= myStates.Count) SelectedIndex = System.Math.Max(0, SelectedIndex - 1);
      Save();
    }

    public void Move(int oldIndex, int newIndex)
    {
      if (oldIndex >= myStates.Count || newIndex >= myStates.Count) return;
      var state = myStates[oldIndex];
      myStates.RemoveAt(oldIndex);
      myStates.Insert(newIndex, state);
      // Example: with A B C D and B (index 1) selected, moving 0 to 2 gives B C A D. The selection
      // drops to 0, which is still B.
      if (SelectedIndex == oldIndex) SelectedIndex = newIndex;
      else if (oldIndex < SelectedIndex && SelectedIndex <= newIndex) SelectedIndex--;
      else if (newIndex <= SelectedIndex && SelectedIndex < oldIndex) SelectedIndex++;
      Save();
    }

    internal void MoveTo(FileSystemPath snapshot)
    {
      var file = StatesFile(snapshot);
      // With no file yet, only the remembered path changes.
      if (myFile.ExistsFile) File.Move(myFile.FullPath, file.FullPath);
      myFile = file;
    }

    private State AddState(string label)
    {
      var state = new State {Label = new Property<string>("Label", label)};
      state.Label.Change.Advise(Lifetime.Eternal, args =>
      {
        // Saves only on a change that carries an old value.
        if (args.HasOld) Save();
      });
      myStates.Add(state);
      return state;
    }

    private void Save() =>
      File.WriteAllLines(myFile.FullPath, myStates.SelectMany(s => new[] {"# " + s.Label.Value}.Concat(s.Filters)));

    /// <summary>
    /// Example: "a.dtp" gives "a.dtp.states".
    /// </summary>
    private static FileSystemPath StatesFile(FileSystemPath snapshot) => FileSystemPath.Parse(snapshot.FullPath + ".states");
  }
}
