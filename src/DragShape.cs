/*
 * Holds a bitmap together with a position and a separate scale for each axis, and works out the
 * rectangle that the scaled image covers.
 */
using System.Drawing;

namespace CatchFileII
{
    public class DragShape
    {

        private Bitmap shapeImage;
        private Point shapePosition;
        private SizeF shapeScale;

        public DragShape(Bitmap bitmap, Point pos, SizeF scale)
        {
            shapeImage = bitmap;
            shapePosition = pos;
            shapeScale = scale;
        }

        public Bitmap ShapeImage
        {
            get { return shapeImage; }
        }

        public Point ShapePosition
        {
            get { return shapePosition; }
            set { shapePosition = value; }
        }

        public SizeF ShapeScale
        {
            get { return shapeScale; }
            set { shapeScale = value; }
        }

        public RectangleF GetRect()
        {
            // The size is the bitmap's pixel size times the scale. For example, a 100x50 image at
            // scale (0.5, 2) gives 50x100 at the stored position.
            return new RectangleF(shapePosition.X, shapePosition.Y, shapeImage.Width * shapeScale.Width, shapeImage.Height * shapeScale.Height);
        }

    }    // end of DragShape


}
