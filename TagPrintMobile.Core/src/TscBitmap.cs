/*
 * Holds a bitmap's byte width, height and raw bytes, and renders the bytes as text rows of 0s and
 * 1s for inspection.
 */
using System;
using System.Text;

namespace TagPrintMobile.Core
{
    public class TscBitmap
    {
        public TscBitmap(int width, int height, byte[] data)
        {
            Width = width;
            Height = height;
            Data = data;
        }

        public int Width
        {
            get;
            private set;
        }

        public int Height
        {
            get;
            private set;
        }

        public byte[] Data
        {
            get;
            private set;
        }

        /// <summary>
        /// Each byte becomes 8 binary digits, most significant first, and a row ends after Width
        /// bytes. For example, Width 2 with bytes 0x80, 0x01, 0xFF gives 1000000000000001 and then
        /// 11111111; a short last row is still written.
        /// </summary>
        public string DumpBitmap()
        {
            StringBuilder builder = new StringBuilder();
            string line = string.Empty;
            int index = 0;
            foreach(var b in Data) 
            {
                string s = Convert.ToString(b, 2);
                while(s.Length < 8)
                {
                    s = "0" + s;
                }
                line += s;

                index++;
                if (index < Width) continue;
                builder.AppendLine(line);
                line = string.Empty;
                index = 0;
            }
            if (!string.IsNullOrEmpty(line))
            {
                builder.AppendLine(line);
            }
            return builder.ToString();
        }
    }
}
