using BRARANIX.LabCalc.Equation.Library.Storage;

namespace BRARANIX.LabCalc.Equation.Library.StorageXML
{
  /// <summary>
  /// Reads and writes files as whole texts.
  /// </summary>
  public static class EquationAccessorExtensions
  {
    // Метод расширения для шифрования файла
    public static string EncryptFile(this IEquationAccessor accessor, string file, string peqlPath)
    {
      // Returns an empty string on success and the exception message on any failure, including
      // read, encryption and write errors.
      try
      {
        // Read the content of the file
        string fileContent = System.IO.File.ReadAllText(file);

        // Encrypt the content
        string encryptedContent = StringEncryptor.EncryptStringToBase64(fileContent);

        // Write the encrypted content to a file
        System.IO.File.WriteAllText(peqlPath, encryptedContent);
        return string.Empty;
      }
      catch (System.Exception e)
      {
        return e.Message;
      }
    }
  }
}
