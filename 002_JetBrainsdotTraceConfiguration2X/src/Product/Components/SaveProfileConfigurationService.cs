/*
 * Implements IProfilingLauncher by saving the given profile configuration to a file the user picks
 * instead of starting a run. Profile reads the selected target, proposes a file name from it in a
 * save dialog, and passes the chosen path and the configuration to ConfigurationSerializer. It
 * returns without saving if there is no template target, if the dialog is cancelled, or if the
 * parsed path is empty.
 */
using System;
using System.Windows.Forms;
using JetBrains.Annotations;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Profiler.Configuration;
using JetBrains.Profiler.Home.Presentation.Services;
using JetBrains.Profiler.Launcher;
using JetBrains.Util;

namespace JetBrains.dotTrace.Configuration2Xml.Product.Components
{
  internal class SaveProfileConfigurationService : IProfilingLauncher
  {
    private const string Filter = "Xml files (*.xml)|*.xml|All files (*.*)|*.*";

    private readonly ConfigurationSerializer mySerializer;
    private readonly ProfileTargetSelector myProfileTargetSelector;

    public SaveProfileConfigurationService(
      [NotNull] ConfigurationSerializer serializer,
      [NotNull] ProfileTargetSelector profileTargetSelector)
    {
      mySerializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
      myProfileTargetSelector = profileTargetSelector ?? throw new ArgumentNullException(nameof(profileTargetSelector));
    }

    public void Profile(ProfileConfiguration configuration)
    {
      // PeekValueOrDefault reads the current selection; a missing selection, or one that is not an
      // IProfilingTemplate, makes the as-cast yield null and ends the call silently.
      var template = myProfileTargetSelector.SelectedProfileTarget.PeekValueOrDefault() as Profiler.Home.Presentation.Models.IProfilingTemplate;
      if (template == null)
      {
        return;
      }

      // With using var, the dialog is disposed whenever Profile returns after this point.
      using var dialog = new SaveFileDialog
      {
        AddExtension = true,
        ValidateNames = true,
        RestoreDirectory = true,
        Filter = Filter,
        FileName = ValidFilenameHelper.BuildValidFileName(template.TargetName.Value)
      };

      // A cancelled dialog leaves fsPath null, and IsNullOrEmpty below catches that case together
      // with an empty parse result.
      var fsPath = dialog.ShowDialog() == DialogResult.OK
        ? FileSystemPath.TryParse(dialog.FileName)
        : null;

      if (fsPath.IsNullOrEmpty())
      {
        return;
      }

      mySerializer.SaveConfiguration(fsPath, configuration);
    }
  }
}
