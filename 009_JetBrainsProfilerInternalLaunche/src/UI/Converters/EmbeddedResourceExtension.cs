/*
 * XAML markup extension that loads a bitmap from a manifest resource. A null Resource yields null,
 * and a null Assembly means the executing assembly. Otherwise the assembly is loaded by name, and
 * the named resource stream is decoded into a BitmapImage.
 */
using System;
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace JetBrains.Profiler.InternalLauncher.UI.Converters
{
  public class EmbeddedResourceExtension : MarkupExtension
  {
    public string Assembly { get; set; }
    public string Resource { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      if (Resource == null)
        return null;

      var assembly = Assembly == null ? System.Reflection.Assembly.GetExecutingAssembly() : System.Reflection.Assembly.Load(Assembly);

      var im = new BitmapImage();
      im.BeginInit();
      im.StreamSource = assembly.GetManifestResourceStream(Resource);
      im.EndInit();

      return im;
    }
  }
}
