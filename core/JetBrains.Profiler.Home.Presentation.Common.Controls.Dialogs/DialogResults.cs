/*
 * Pair whether a dialog was accepted with what it produced: generic content for a content dialog,
 * or the edited string for the text-edit dialog. Both are fixed at construction.
 */
namespace JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs
{
  public sealed class ContentDialogResult<TContent>
  {
    public ContentDialogResult(bool dialogResult, TContent content)
    {
      DialogResult = dialogResult;
      Content = content;
    }

    public bool DialogResult { get; }
    public TContent Content { get; }
  }

  public sealed class TextEditDialogResult
  {
    public TextEditDialogResult(bool dialogResult, string text)
    {
      DialogResult = dialogResult;
      Text = text;
    }

    public bool DialogResult { get; }
    public string Text { get; }
  }
}
