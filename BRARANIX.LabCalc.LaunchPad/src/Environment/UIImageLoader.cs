#region <<Class Information>>
//==================================================================================================
// Class: ADTLABCALC.UI.UIImageLoader --> UIImageLoader.cs
//
// Description: Loads images for BRARANIX_LAB_CALC user interface
//
//==================================================================================================
#endregion <<Class Information>>

using System;
using System.Windows.Forms;
using System.Drawing;

namespace BRARANIX.LabCalc.Environment
{
	/// <summary>
	/// Performs dynamic image loading.
	/// </summary>
	public class UIImageLoader
	{
		/// <summary>
		/// (static) dynamically loads an imagelist in from a location relative to the given exe folder.
		/// </summary>
		public static void DynamicImageListLoad(string exeFolder, string[] imageNames, ImageList imageList)
		{
			// The first existing image is kept as the fallback for any file that fails to load.
			// The list must therefore be non-empty on entry, or this indexer throws.
			Image defImage = imageList.Images[0];
			imageList.Images.Clear();
			string loc = System.IO.Path.Combine(exeFolder, "Ico") + System.IO.Path.DirectorySeparatorChar;

			foreach (string imgName in imageNames)
			{
				string imgPath = loc + imgName;
				try
				{
					imageList.Images.Add(imgName, Image.FromFile(imgPath));
				}
				catch (Exception)
				{
					// Fallback entries are added without a key, so lookups by name find only
					// images that loaded.
					imageList.Images.Add(defImage);
				}
			}
		}

	    /// <summary>
	    /// Returns an empty string on success; otherwise it returns the full exception text, and
	    /// iconObject stays null.
	    /// </summary>
	    public static string FactoryApplicationIcon(string iconFileName, out Icon iconObject)
	    {
	        iconObject = null;
	        try
	        {
                string iconFilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ico", iconFileName);
                iconObject = new Icon(iconFilePath);
	        }
	        catch (Exception ex)
	        {
	            return ex.ToString();
	        }
	        return string.Empty;
	    }
	}
}
