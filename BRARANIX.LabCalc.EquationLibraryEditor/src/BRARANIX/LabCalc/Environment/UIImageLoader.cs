/*
 * Loads tree and form images from an Ico folder. DynamicImageListLoad refills an ImageList by
 * name, using its former first image for any file that fails. FactoryApplicationIcon builds an
 * Icon and returns error text instead of throwing.
 */
#pragma warning disable 1591
namespace BRARANIX.LabCalc.Environment
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class UIImageLoader
    {
        public static void DynamicImageListLoad(string exeFolder, string[] imageNames, ImageList imageList)
        {
            // The list must hold at least one image before the call. That image is captured before
            // Clear and stands in for unreadable files, added without a key.
            Image defaultImage = imageList.Images[0];
            imageList.Images.Clear();
            // exeFolder is joined by plain concatenation, so it must end with a separator.
            string basePath = exeFolder + "Ico" + System.IO.Path.DirectorySeparatorChar;

            foreach (string imageName in imageNames)
            {
                string imagePath = basePath + imageName;
                try
                {
                    imageList.Images.Add(imageName, Image.FromFile(imagePath));
                }
                catch (System.Exception)
                {
                    imageList.Images.Add(defaultImage);
                }
            }
        }

        public static string FactoryApplicationIcon(string iconFileName, out Icon iconObject)
        {  // path MUST EXIST!!! also call may be from reference application.
            iconObject = null;
            string filePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ico", iconFileName);

            try
            {
                iconObject = new Icon(filePath);
            }
            catch (System.Exception nonExistentResource)
            {
                return nonExistentResource.ToString();
            }

            return string.Empty;
        }
    }
}
