using System.ComponentModel;
using JetBrains.Application.I18n;
using JetBrains.Application.I18n.Plurals;
using JetBrains.Lifetimes;
using JetBrains.Util.Logging;


#pragma warning disable 0436

namespace JetBrains.SourceView.ViewModels.Resources {
  using System;
  /// <summary>
  ///   Manages resources/strings.
  /// </summary>
  [System.Diagnostics.DebuggerNonUserCode]
  public static class Strings {
    private static readonly JetBrains.Util.ILogger ourLog =
      JetBrains.Util.Logging.Logger.GetLogger("JetBrains.SourceView.ViewModels.Resources.Strings");
    
    /// <summary>
    /// Replaced on every culture change. A null value means no culture context is set.
    /// </summary>
    private static System.Lazy<JetBrains.Application.I18n.JetResourceManager> ourResourceManager =
      null;

    static Strings()
    {
      // The subscription lives for the whole process, so a new culture takes effect for later
      // lookups without a restart.
      CultureContextComponent.Instance.Change.Advise(Lifetime.Eternal, args =>
        {
          var contextComponent = args.HasNew ? args.New : null;
          if (contextComponent != null)
          {
            // Lazy, so the resource manager for a culture is built only when a string is first
            // requested.
            ourResourceManager = new Lazy<JetResourceManager>(() =>
              contextComponent.CreateResourceManager(
                "JetBrains.SourceView.ViewModels.Resources.Strings", typeof(Strings).Assembly)); 
          }
          else
          {
            ourResourceManager = null; 
          }
        });
  }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static JetResourceManager ResourceManager {
      get {
        // Read once into a local, because a culture change on another thread may replace the field
        // between the null check and the use.
        System.Lazy<JetBrains.Application.I18n.JetResourceManager> value = ourResourceManager;
        if (value == null) {
          // Used when no culture context is set, so lookups still return a result instead of
          // failing.
          return ErrorJetResourceManager.Instance;
        }

        return value.Value;
      }
    }

    public static string Choice(string format, params object[] args)
    {
      ChoiceFormatter choiceFormatter = ResourceManager.ChoiceFormatter;
      if (choiceFormatter == null)
      {
        // Without a formatter for the culture, a placeholder is returned instead of unformatted
        // text.
        return "???";
      }

      return string.Format(choiceFormatter, format, args);
    }

    /// <summary>
    ///   Looks up a localized string similar to {0} in Visual Studio (External).
    /// </summary>
    public static string OpenInVisualStudioActionText
    {
      get
      {
        return ResourceManager.GetString("OpenInVisualStudioActionText", null);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to SymbolServerIntegrationOptionPageTitle.
    /// </summary>
    public static string SymbolServerIntegrationOptionPageTitle
    {
      get
      {
        return ResourceManager.GetString("SymbolServerIntegrationOptionPageTitle", null);
      }
    }
    
    
    /// <summary>
    ///   Looks up a localized string similar to SearchInFolder_Button_Text.
    /// </summary>
    public static string SearchInFolder_Button_Text {
      get {
        return ResourceManager.GetString("SearchInFolder_Button_Text", null);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to AddFolderMapping_Button_Text.
    /// </summary>
    public static string AddFolderMapping_Button_Text {
      get {
        return ResourceManager.GetString("AddFolderMapping_Button_Text", null);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to AddFolderMapping_Button_TooltipText.
    /// </summary>
    public static string AddFolderMapping_Button_TooltipText {
      get {
        return ResourceManager.GetString("AddFolderMapping_Button_TooltipText", null);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to CandidatesFound_PanelText.
    /// </summary>
    public static string CandidatesFound_PanelText {
      get {
        return ResourceManager.GetString("CandidatesFound_PanelText", null);
      }
    }
    
    
  }
}
