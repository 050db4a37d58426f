namespace BRARANIX.LabCalc.Environment
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Responsible for loading the UI images on the application.
    /// </summary>
    public class UIImageLoader
    {
        /// <summary>
        /// Handles Dynamic Image Loading used by specific Widgets.
        /// </summary>
        public static void DynamicImageListLoad(String exeFolder, String[] imageNames, ImageList imageList)
        {
            // copy default image - workaround to repopulate the image list
            Image imageBackup = imageList.Images[0];
            // The first image is kept before clearing because it serves as the substitute for
            // every icon file that fails to load.
            imageList.Images.Clear();

            String iconFileFolder = System.IO.Path.Combine(exeFolder, "Ico");

            foreach (String imageName in imageNames)
            {
                String imageFile = System.IO.Path.Combine(iconFileFolder, imageName);
                try
                {
                    // Each image is keyed by its file name, so widgets can look it up by the same
                    // name; substitutes are added without a key, keeping positions aligned with
                    // imageNames.
                    imageList.Images.Add(imageName, Image.FromFile(imageFile));
                }
                catch (Exception)
                {
                    imageList.Images.Add(imageBackup);
                }
            }
        }

        /// <summary>
        /// Factories the application icon.
        /// </summary>
        /// <param name="iconFileName">Name of the icon file.</param>
        /// <param name="iconObject">The icon object.</param>
        /// <returns>Problem reported. Empty string if no problems was reported.</returns>
        public static String FactoryApplicationIcon(String iconFileName, out System.Drawing.Icon iconObject)
        {
            // On failure the out value stays null and the exception text is returned instead of
            // throwing.
            iconObject = null;

            try
            {
                String iconFileFolder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ico");
                String iconFile = System.IO.Path.Combine(iconFileFolder, iconFileName);

                iconObject = new System.Drawing.Icon(iconFile);
            }
            catch (Exception exception)
            {
                return exception.ToString();
            }

            return String.Empty;
        }
    }
}
