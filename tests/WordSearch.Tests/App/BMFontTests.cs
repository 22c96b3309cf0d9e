using System;
using System.IO;
using Draronor;
using Microsoft.Xna.Framework;

namespace WordSearch.Tests.App
{
    [Collection(AppDataCollection.Name)]
    public class BMFontTests
    {
        // Two glyphs and one kerning pair; the quoted face name holds a space.
        private const string Fnt =
            "info face=\"Test Face\" size=32 bold=0 italic=0 charset=\"\" unicode=1 stretchH=100 smooth=1 aa=1 padding=0,0,0,0 spacing=1,1\n" +
            "common lineHeight=40 base=31 scaleW=256 scaleH=256 pages=1 packed=0\n" +
            "page id=0 file=\"test_0.png\"\n" +
            "chars count=2\n" +
            "char id=65   x=0    y=0    width=22   height=30   xoffset=-1   yoffset=2    xadvance=20   page=0  chnl=15\n" +
            "char id=86   x=24   y=0    width=20   height=30   xoffset=0    yoffset=2    xadvance=18   page=0  chnl=15\n" +
            "kernings count=1\n" +
            "kerning first=65  second=86  amount=-2\n";

        [Fact]
        public void MeasuresAdvancesWithKerningAndLineHeightPerLine()
        {
            // The font is read the way AssetHelper does it: a Content-relative path opened
            // through the game.
            string name = "bmfont-test-" + Guid.NewGuid().ToString("N");
            string dir = Path.Combine(AppContext.BaseDirectory, "Content", "fonts");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name + ".fnt");
            File.WriteAllText(path, Fnt);
            try
            {
                BMFont font = null;
                GameTestHost.Run(game => font = BMFont.LoadFont("Content/fonts/" + name + ".fnt", game.Game));

                Assert.Equal(new Vector2(20 - 2 + 18, 40), font.MeasureString("AV"));
                // No kerning for V then A; the widest line sets the width.
                Assert.Equal(new Vector2(20 + 18, 80), font.MeasureString("VA\nA"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
