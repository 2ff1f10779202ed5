/*
 * Describes this executable to the shell as a standalone product: a short usage text for
 * command-line help, no main menu or toolbar action, and a single-instance setting that does not
 * activate an already running copy.
 */
using System.Text;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Environment;
using JetBrains.Application.Shell;
using JetBrains.UI.RichText;

namespace JetBrains.dotTrace.Configuration2Xml.Descriptors
{
  [EnvironmentComponent]
  public class Configuration2XmlApplicationTrait : IStandaloneApplicationTrait
  {
    /// <summary>
    /// The text is "Usage:", a newline, "Configuration2Xml.exe", then two newlines; a new RichText
    /// is built on every read.
    /// </summary>
    public RichText CommandLineHelpText => new RichText(
      new StringBuilder()
        .Append("Usage:")
        .Append("\nConfiguration2Xml.exe")
        .Append("\n")
        .Append("\n").ToString());


    public string MainMenuActionID => null;

    public string MainToolbarActionID => null;

    public SingleInstanceStandaloneProductBehaviorFlags SingleInstanceBehavior =>
      SingleInstanceStandaloneProductBehaviorFlags.DontActivateExistingInstances;
  }
}
