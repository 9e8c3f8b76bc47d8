/*
 * Holds a mutable pair of double coordinates; as a struct, each assignment copies both values, so
 * changing a copy leaves the original unchanged.
 */
namespace TagPrintMobile.Core
{
    public struct Point
    {
        // Constructor    
        public Point(double x, double y) {
            this.x = x;
            this.y = y;
        }
        
        private double x;
        public double X
        {
            get { return this.x; }
            set { this.x = value; }
        }
        
        private double y;
        public double Y
        {
            get { return this.y; }
            set { this.y = value; }
        }
    }
}
