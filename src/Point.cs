/*
 * Mutable 2D point with double coordinates; setPoint copies another point's values into this one
 * and returns this for chaining.
 */
using UnityEngine;

public class Point
{
    public double x;
    public double y;


    public Point setPoint(Point point)
    {
        x = point.getX();
        y = point.getY();
        return this;
    }
    public Point()
    {

    }
    /// <summary>
    /// Reads the first two elements; a shorter array throws, and extra elements are ignored.
    /// </summary>
    public Point(float[] point)
    {
        x = point[0];
        y = point[1];
    }
    public Point(double[] point)
    {
        x = point[0];
        y = point[1];
    }
    public Point(double x, double y)
    {
        this.x = x;
        this.y = y;
    }
    public double getX()
    {
        return x;
    }
    public void setX(double x)
    {
        this.x = x;
    }
    public double getY()
    {
        return y;
    }
    public void setY(double y)
    {
        this.y = y;
    }
}
