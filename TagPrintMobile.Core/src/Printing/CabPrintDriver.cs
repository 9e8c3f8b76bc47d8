/*
 * Sends a rendered label to a thermal printer in three steps: Print converts the options into the
 * private fields, then sends the PNG upload, the job command text and an erase command over the
 * connection, in that order. CommandString and BuildPageSize read the fields that Print sets, so
 * they only hold current values after Print has assigned them. Distances arrive in thousandths of
 * a millimetre and are divided by 1000, which matches ImageHeight's conversion of bitmap pixels to
 * millimetres.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Label;
using TagPrintMobile.Core.Model;

namespace TagPrintMobile.Core.Printing
{
    public class CabPrintDriver : BasePrintDriver
    {
        public CabPrintDriver(Driver driver, IRenderEngine renderEngine, IConnection connection)
            : base(driver, renderEngine, connection)
        {
        }
        
        private double margin;
        private double gap;
        private int heat;
        private int speed;
        
        private double labelMarginTop;
        private double labelMarginLeft;
        
        private double printerXOffset;
        private double printerYOffset;
                
        public override void Print(PrintOptions options)
        {
            margin = options.Margin / 1000;
            // Speed scales by 200 and never drops below 1: 0.5 gives 100, and 0 gives 1.
            speed = (int)Math.Max(1, Math.Floor(options.Speed * 200));
            // Heat maps onto a signed range: 0 gives -10, 0.5 gives 0, and 1 gives 10.
            heat = (int)Math.Floor(options.Heat * 20 - 10);
            gap = options.Gap / 1000;
            
            // The top margin is floored to whole millimetres, so 1500 becomes 1; the left margin
            // keeps its fraction.
            labelMarginTop = Math.Floor(options.SheetData.MarginTop / 1000);
            labelMarginLeft = (options.SheetData.MarginLeft / 1000);
            
            printerXOffset = options.XOffset / 1000;
            printerYOffset = options.YOffset / 1000;
            
            Connection.Send(CreateImage());
            Connection.Send(CommandString(options));
            Connection.Send(EraseImage());
        }
        
        private Size BuildPageSize(PrintOptions options)
        {
            // Without a usable page height, the label is as tall as the image plus the margin; for
            // example, 600 px at 300 dpi plus a margin of 2000 gives 50.8 + 2 = 52.8.
            if (options.PageSize.IsEmpty() || options.PageSize.Height <= 0) {
                return new Size(PrintWidth, ImageHeight + margin);
            } else {
                return new Size(PrintWidth, options.PageSize.Height);
            }
        }
        
        
        private double PrintWidth { get { return Driver.PrintWidth; } }
        private double ImageHeight { get { return Bitmap.Height / Driver.Dpi * 25.4; } }
        
        
        private byte[] CreateImage()
        {
            var commands = new List<byte>();
            commands.AddRange(Encoding.UTF8.GetBytes("dPNG;0\r\n"));
            commands.Add(27);
            commands.Add((byte)':');
            commands.AddRange(PngData);
            commands.Add(27);
            commands.AddRange(Encoding.UTF8.GetBytes("end-of-data"));
            return commands.ToArray();
        }
        
        private string CommandString(PrintOptions options)
        {
            var commands = new StringBuilder();
            var pageSize = BuildPageSize(options);
            // The horizontal origin starts from half the print width minus a term derived from the
            // bitmap width, then adds the driver, label-margin and printer offsets.
            var centredX = (Driver.PrintWidth / 2 - ((Bitmap.Width / 2d) * 8) / Driver.Dpi * 25.4);
            var x = centredX + (Driver.XOffset / 1000);
            x = x + labelMarginLeft;
            x = x + printerXOffset;
            // The vertical origin places half the margin above the image, then adds the same three
            // kinds of offset.
            var y = margin / 2 + (Driver.YOffset / 1000);
            y = y + labelMarginTop;
            y = y + printerYOffset;
            commands.AppendLine("m m");
            commands.AppendLine("J");
            commands.AppendLine(String.Format("H {0}, {1}", speed, heat));
            
            var media = "e";
            if (options.LabelMedia == LabelMedia.Gap) {
                media = "l1"; // l for receptive paper gap detection
            }
            // Label length is the page height, the next value adds the gap to it, and the last is
            // the print width.
            commands.AppendLine(String.Format(CultureInfo.InvariantCulture, "S {0};0,0,{1},{2},{3}", media, pageSize.Height, pageSize.Height + gap, pageSize.Width));
            commands.AppendLine(String.Format(CultureInfo.InvariantCulture, "I {0},{1},0;0", x, y));
            if (options.Cut) {
               // The cut command takes the copy count as its argument too.
               commands.AppendLine(String.Format("C {0}", options.Count));
            }
            commands.AppendLine(String.Format("A {0}", options.Count));
            return commands.ToString();
        }
       
        private static byte[] EraseImage()
        {
            var commands = new List<byte>();
            commands.AddRange(Encoding.UTF8.GetBytes("ePNG;*\n"));
            return commands.ToArray();
        }
    }
}
