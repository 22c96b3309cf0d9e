using System;
using System.IO;
using WordSearch.Helpers;

namespace WordSearch.Tests.App
{
    public class MonoGameFileLoaderTests
    {
        // The board draws letters from an a-z sprite sheet, so only plain lowercase words may
        // reach the generator.
        [Fact]
        public void KeepsOnlyLowercaseWords()
        {
            string relative = Path.Combine("Content", "loader-test-" + Guid.NewGuid().ToString("N") + ".txt");
            string full = Path.Combine(AppContext.BaseDirectory, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllLines(full, new[] { "apple", "  tree  ", "Aaron", "it's", "", "café", "zebra" });

            try
            {
                Assert.Equal(new[] { "apple", "tree", "zebra" }, new MonoGameFileLoader().LoadFileLines(relative));
            }
            finally
            {
                File.Delete(full);
            }
        }
    }
}
