// Stand-in for the maker's rich text: text made of parts.
using System.Collections.Generic;
using System.Linq;

namespace JetBrains.UI.RichText
{
  public class RichText
  {
    private readonly List<string> myParts = new List<string>();

    public RichText(string text = "") { Append(text); }

    public RichText Append(string text)
    {
      myParts.Add(text);
      return this;
    }

    public string Text => string.Concat(myParts);

    public override string ToString() => Text;
  }
}
