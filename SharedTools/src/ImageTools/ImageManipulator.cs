using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
namespace SharedTools.ImageTools {
    /// <summary>
    /// Resizes and rotates images.
    /// </summary>
    public static class ImageManipulator {
        /// <summary>
		/// This function will resize a source image
		/// </summary>
		/// <param name="imgPhoto">The image to resize</param>
		/// <param name="Width">The new width</param>
		/// <param name="Height">The new height</param>
		/// <returns>The newly resized image</returns>
		public static System.Drawing.Bitmap resizeImage(System.Drawing.Image imgPhoto, int Width, int Height) {
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;
            int sourceX = 0;
            int sourceY = 0;
            int destX = 0;
            int destY = 0;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)Width / (float)sourceWidth);
            nPercentH = ((float)Height / (float)sourceHeight);
            if (nPercentH < nPercentW) {
                nPercent = nPercentH;
                destX = System.Convert.ToInt16((Width -
                              (sourceWidth * nPercent)) / 2);
            } else {
                nPercent = nPercentW;
                destY = System.Convert.ToInt16((Height -
                              (sourceHeight * nPercent)) / 2);
            }

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            Bitmap bmPhoto = new Bitmap(Width, Height,
                                 PixelFormat.Format24bppRgb);
            // Mono reports 0 dpi for a JPEG or a new Bitmap, which SetResolution refuses.
            if (imgPhoto.HorizontalResolution > 0 && imgPhoto.VerticalResolution > 0)
                bmPhoto.SetResolution(imgPhoto.HorizontalResolution,
                            imgPhoto.VerticalResolution);
            Graphics grPhoto = Graphics.FromImage(bmPhoto);
            grPhoto.Clear(Color.White);
            grPhoto.InterpolationMode =
                    InterpolationMode.HighQualityBicubic;

            grPhoto.DrawImage(imgPhoto,
                new Rectangle(destX, destY, destWidth, destHeight),
                new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
                GraphicsUnit.Pixel);

            grPhoto.Dispose();

            return bmPhoto;
        }

		/// <summary>
		/// This function will rotate a source image
		/// </summary>
		/// <param name="image">The image to rotate</param>
		/// <param name="angle">The angle to rotate by</param>
		/// <returns>The newly rotated image</returns>
		public static Bitmap RotateImage(System.Drawing.Image image, float angle) {
            if (image == null)
                throw new ArgumentNullException("image");

            const double pi2 = Math.PI / 2.0;

            double oldWidth = (double)image.Width;
            double oldHeight = (double)image.Height;

            // Convert degrees to radians
            double theta = ((double)angle) * Math.PI / 180.0;
            double locked_theta = theta;

            // Ensure theta is now [0, 2pi)
            while (locked_theta < 0.0)
                locked_theta += 2 * Math.PI;
            while (locked_theta >= 2 * Math.PI)
                locked_theta -= 2 * Math.PI;

            double newWidth, newHeight;
            int nWidth, nHeight; // The newWidth/newHeight expressed as ints

            double adjacentTop, oppositeTop;
            double adjacentBottom, oppositeBottom;

            // We need to calculate the sides of the triangles based
            // on how much rotation is being done to the bitmap.
            if ((locked_theta >= 0.0 && locked_theta < pi2) ||
                (locked_theta >= Math.PI && locked_theta < (Math.PI + pi2))) {
                adjacentTop = Math.Abs(Math.Cos(locked_theta)) * oldWidth;
                oppositeTop = Math.Abs(Math.Sin(locked_theta)) * oldWidth;

                adjacentBottom = Math.Abs(Math.Cos(locked_theta)) * oldHeight;
                oppositeBottom = Math.Abs(Math.Sin(locked_theta)) * oldHeight;
            } else {
                adjacentTop = Math.Abs(Math.Sin(locked_theta)) * oldHeight;
                oppositeTop = Math.Abs(Math.Cos(locked_theta)) * oldHeight;

                adjacentBottom = Math.Abs(Math.Sin(locked_theta)) * oldWidth;
                oppositeBottom = Math.Abs(Math.Cos(locked_theta)) * oldWidth;
            }

            newWidth = adjacentTop + oppositeBottom;
            newHeight = adjacentBottom + oppositeTop;

            nWidth = (int)Math.Ceiling(newWidth);
            nHeight = (int)Math.Ceiling(newHeight);

            Bitmap rotatedBmp = new Bitmap(nWidth, nHeight);

            using (Graphics g = Graphics.FromImage(rotatedBmp)) {

                // This array will be used to pass in the three points that 
                // make up the rotated image
                Point[] points;

                /*
                 * The values of opposite/adjacentTop/adjacentBottom are referring
                 * to fixed locations instead of in relation to the
                 * rotating image so I need to change which values are used
                 * based on the how much the image is rotating.
                 *   
                 * For each point, one of the coordinates will always be 0,
                 * nWidth, or nHeight. This because the Bitmap we are drawing on 
                 * is the bounding box for the rotated bitmap.
                 *   
                 * Examples:
                 *  - When 0 <= theta < PI/2 then
                 *    point[0] = (oppositeBottom, 0); 
                 *    
                 *  - When PI <= theta < 3PI/2 then
                 *    point[0] = (adjacentTop, nHeight); 
                 */
                if (locked_theta >= 0.0 && locked_theta < pi2) {
                    points = new Point[] {
							new Point((int) oppositeBottom, 0),
							new Point(nWidth, (int) oppositeTop),
							new Point(0, (int) adjacentBottom)
					};
                } else if (locked_theta >= pi2 && locked_theta < Math.PI) {
                    points = new Point[] {
							new Point(nWidth, (int) oppositeTop),
							new Point((int) adjacentTop, nHeight),
							new Point((int) oppositeBottom, 0)
					};
                } else if (locked_theta >= Math.PI && locked_theta < (Math.PI + pi2)) {
                    points = new Point[] {
							new Point((int) adjacentTop, nHeight),
							new Point(0, (int) adjacentBottom),
							new Point(nWidth, (int) oppositeTop)
					};
                } else {
                    points = new Point[] {
							new Point(0, (int) adjacentBottom),
							new Point((int) oppositeBottom, 0),
							new Point((int) adjacentTop, nHeight)
					};
                }

                g.DrawImage(image, points);
            }

            return rotatedBmp;
        }//RotateImage
    }
}
