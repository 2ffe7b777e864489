using System.IO;

namespace TelriLin
{
    /// <summary>
    /// Builds jQuery statements for the book reader's pages. Values arrive already escaped for a
    /// double-quoted JavaScript string, so they go between double quotes as they are.
    /// </summary>
    public class JavaScript
    {
        public string GetJSDocumentReadyOpener()
        {
            return "$(document).ready(function () {";
        }

        public string GetJSDocumentReadyCloser()
        {
            return "});";
        }

        public string SetJSIDHTML(string ID, string HTML)
        {
            return "$(\"#" + ID + "\").html(\"" + HTML + "\");";
        }

        public string SetJSClassItem(string ClassName, string Text)
        {
            return "$(\"." + ClassName + "\").text(\"" + Text + "\");";
        }

        /// <summary>
        /// Position is an insertAdjacentHTML position; the selector's first word is an id.
        /// </summary>
        public string SetHTMLToSelector(string Position, string Selector, string HTML)
        {
            return "document.querySelector(\"#" + Selector + "\").insertAdjacentHTML(\"" + Position + "\", \"" + HTML + "\");";
        }

        public string GetJSTemporaryFileName()
        {
            return Path.GetTempFileName();
        }

        public string GetJSFileContents(string FilePath)
        {
            return File.ReadAllText(FilePath);
        }

        public void DeleteJSFile(string FilePath)
        {
            File.Delete(FilePath);
        }
    }
}
