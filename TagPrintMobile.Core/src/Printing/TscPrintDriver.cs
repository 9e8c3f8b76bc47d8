/*
 * Turns print options and a rendered bitmap into a TSPL command job for TSC label printers and
 * sends it over the connection. Print converts option values (thousandths of a millimetre and 0 to
 * 1 fractions) into millimetres, speed and density levels, and dot offsets. It stores them in
 * fields that Header and BitmapHead then read, so those fields must be set before either call. The
 * job goes out as four sends in a fixed order: the setup header, the BITMAP prefix, the raw image
 * bytes, then the PRINT line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Model;

namespace TagPrintMobile.Core.Printing
{
    public class TscPrintDriver : BasePrintDriver
    {
        /// <summary>
        /// Bottom margin in millimetres; half of it becomes the bitmap's vertical start.
        /// </summary>
        private double margin;
        /// <summary>
        /// Extra millimetres of feed added only to a computed page height; it stays 0 unless the
        /// 130 case applies.
        /// </summary>
        private double nudge;

        private double gap;
        private double gapOffset;

        private int speed;
        private int heat;

        private int labelMarginTop;
        private int labelMarginLeft;

        private int printerXOffset;
        private int printerYOffset;

        public TscPrintDriver(Driver driver, IRenderEngine renderEngine, IConnection connection) :
            base(driver, renderEngine, connection)
        {

        }

        public override void Print(PrintOptions options)
        {
            base.Print(options);

            // Option values are in thousandths of a millimetre, so 3000 becomes 3 mm.
            margin = options.Margin / 1000.0;
            nudge = 0;

            // tsc 130 printer needs extra feed for finishing
            if (Driver.Name.Contains("130"))
            {
                // Only the last label of a job, or a job that cuts, gets the 2.5 mm extra feed.
                if (options.IsLast || options.Cut)
                {
                    nudge = 2.5;
                }
            }

            gap = options.Gap / 1000.0;
            gapOffset = options.GapOffset / 1000.0;

            // Scales the speed fraction to 1 to 12: 0.5 gives 6, and 0 is raised to 1.
            speed = (int)Math.Max(1, Math.Floor(options.Speed * 12));
            // For example, 0.5 gives floor(7.5), which is 7.
            heat = (int)Math.Floor(options.Heat * 15); // 0 to 15

            // Divides by 25400 to get inches, then multiplies by Dpi to get dots; 2540 at 203 dpi
            // gives 20 dots.
            labelMarginTop = (int)Math.Floor((options.SheetData.MarginTop / UomHelper.OneInch) * Driver.Dpi);
            labelMarginLeft = (int)Math.Floor((options.SheetData.MarginLeft / UomHelper.OneInch) * Driver.Dpi);

            printerXOffset = (int)((options.XOffset / UomHelper.OneInch) * Driver.Dpi);
            printerYOffset = (int)((options.YOffset / UomHelper.OneInch) * Driver.Dpi);

            // The PRINT line begins with CRLF because the raw bitmap bytes are sent with no line
            // end of their own.
            Connection.Send(Header(options));
            Connection.Send(BitmapHead());
            Connection.Send(BitmapBody());
            Connection.Send(string.Format("\r\nPRINT {0}\r\n", options.Count));
        }

        // page size

        private Size BuildPageSize(PrintOptions options)
        {

            // With no usable height, the page fits the image plus margin and nudge; for example,
            // 50 + 3 + 2.5 gives 55.5 mm.
            if (options.PageSize.IsEmpty() || options.PageSize.Height <= 0)
            {
                // build page size
                return new Size(PrintWidth, ImageHeight + margin + nudge);

            }

            return new Size(PrintWidth, options.PageSize.Height);
        }

        #region headers

        // set up

        private string Header(PrintOptions options)
        {
            StringBuilder content = new StringBuilder();

            Size pageSize = BuildPageSize(options);

            content.AppendLine(string.Format(CultureInfo.InvariantCulture, "SIZE {0} mm, {1} mm", pageSize.Width, pageSize.Height));
            content.AppendLine(string.Format(CultureInfo.InvariantCulture, "GAP {0} mm, {1} mm", gap, gapOffset));
            content.AppendLine(string.Format("SPEED {0}", speed));
            content.AppendLine(string.Format("DENSITY {0}", heat));
            content.AppendLine("SET RIBBON ON");
            content.AppendLine("DIRECTION 0,0");
            content.AppendLine("REFERENCE 0,0");
            content.AppendLine("OFFSET 0 mm");
            content.AppendLine("SHIFT 0");
            content.AppendLine("SET TEAR OFF");
            content.AppendLine("SET PEEL OFF");
            content.AppendLine("SET PARTIAL_CUTTER OFF");

            // SET CUTTER n cuts after every n labels, so using the job count cuts once after the
            // whole batch.
            if (options.Cut)
            {
                // cut every x
                content.AppendLine(string.Format("SET CUTTER {0}", options.Count));
            }
            else
            {
                content.AppendLine("SET CUTTER OFF");
            }

            // CLS clears the image buffer, so it has to follow the setup and come before BITMAP.
            content.AppendLine("CLS");

            return content.ToString();
        }

        /// <summary>
        /// Centres the image horizontally because Width*8 treats width as bytes of eight dots. At
        /// 203 dpi a 50 mm width is 399.6 dots, half 199.8; a 40-byte image is 320 dots, half 160,
        /// so x starts at 39 before offsets are added. The trailing 1 selects OR mode.
        /// </summary>
        private string BitmapHead()
        {
            // horizontal centered using bitmap width & printer width
            int bitmapX = (int)Math.Floor(
                ((Driver.PrintWidth / 25.4 * Driver.Dpi) / 2) -
                    (Bitmap.Width * 8 / 2));

            // apply the printer offset
            bitmapX += (int)((Driver.XOffset / UomHelper.OneInch) * Driver.Dpi);

            // apply label margin
            bitmapX += labelMarginLeft;

            // apply app config printer offset
            bitmapX += printerXOffset;

            // vertical bottom minus margin
            int bitmapY = (int)Math.Floor((margin / 2) / 25.4 * Driver.Dpi);

            // apply the printer offset
            bitmapY += (int)((Driver.YOffset / UomHelper.OneInch) * Driver.Dpi);

            // apply label margin
            bitmapY += labelMarginTop;

            // apply app config printer offset
            bitmapY += printerYOffset;

            return string.Format("BITMAP {0},{1},{2},{3},1,", bitmapX, bitmapY,
                Bitmap.Width,
                Bitmap.Height);
        }

        #endregion

        /// <summary>
        /// Copies the bitmap bytes unchanged for the send that follows the BITMAP prefix.
        /// </summary>
        private byte[] BitmapBody()
        {
            List<byte> body = new List<byte>();
            body.AddRange(Bitmap.Data);

            return body.ToArray();
        }

        private double PrintWidth
        {
            get
            {
                return Driver.PrintWidth;
            }
        }

        private double ImageHeight
        {
            get
            {
                // Converts dots to millimetres: 400 dots at 203 dpi is about 50.05 mm.
                return (Bitmap.Height / Driver.Dpi) * 25.4f;
            }
        }


    }
}
