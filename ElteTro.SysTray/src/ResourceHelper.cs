/*
 * Loads an image or icon embedded as a manifest resource, returning null when no resource has that
 * name.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace ElteTro.SysTray
{
	public class ResourceHelper
	{
		public static Image GetManifestImage(string imageName)
		{
			// GetCallingAssembly means the name is looked up in the caller's assembly, not in this
			// one.
			Assembly assem = Assembly.GetCallingAssembly();
			Image img = null;
			if (assem != null)
			{
				Stream resourceStream = assem.GetManifestResourceStream(imageName);
				if (resourceStream != null)
				{
					img = Image.FromStream(resourceStream);
				}
			}
			return img;
		}

		public static Icon LoadIcon(string filename)
		{
			Assembly assem = Assembly.GetCallingAssembly();
			Icon ico = null;
			if (assem != null)
			{
				Stream resourceStream = assem.GetManifestResourceStream(filename);
				if (resourceStream != null)
				{
					ico = new Icon(resourceStream);
				}
			}
			return ico;
		}
	}
}
