using System.IO;

namespace TelriLin
{
    public class BookInstaller
    {
        /// <summary>
        /// Removes the book's folder, with everything in it, from the book data folder.
        /// </summary>
        public void DeleteBook(string BookName)
        {
            Directory.Delete(Path.Combine(new BookReaderData().ReturnBookDataFolder(), BookName), true);
        }
    }
}
