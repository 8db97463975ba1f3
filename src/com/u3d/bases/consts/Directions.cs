/*
 * Numbered direction constants, plus helpers that turn a 2D vector into one of eight directions or
 * into a signed angle. GetDirByVector2 splits on the sign of x and on the slope y/x. Slope limits
 * 0.5 and 5 mark about 26.6° and 78.7° from horizontal. A zero vector returns 0, which is none of
 * the constants.
 */
using UnityEngine;

namespace com.u3d.bases.consts
{
    public class Directions
    {
        public const int Top = 1;
        public const int Right = 2;
        public const int Down = 3;
        public const int Left = 4;
        public const int TopRight = 5;
        public const int TopLeft = 6;
        public const int DownRight = 7;
        public const int DownLeft = 8;
        public const int LeftRightRand = 100;
        public const int LeftRihgtNone = 101;

        public static int GetDirByVector2(Vector2 pos)
        {
            int dir = 0;
            pos = pos.normalized;
            if (pos.x > 0)
            {
                // Examples: (1, 1) has slope 1 and gives TopRight; (1, 0.3) has slope 0.3 and
                // gives Right; (1, -1) gives DownRight.
                float zx = pos.y / pos.x;
                if (zx > 5f)
                {
                    dir = Directions.Top;     //上
                }
                else if (zx > 0.5f)
                {
                    dir = Directions.TopRight;    //右上
                }
                else if (zx > -0.5f)
                {
                    dir = Directions.Right;    //右
                }
                else if (zx > -5f)
                {
                    dir = Directions.DownRight;     //右下
                }
                else
                {
                    dir = Directions.Down;      //下
                }
            }
            else if (pos.x < 0)
            {
                // With x negative the slope's sign flips, so the tests are mirrored: (-1, 1) has
                // slope -1 and gives TopLeft.
                float zx = pos.y / pos.x;
                if (zx < -5f)
                {
                    dir = Directions.Top;     //上
                }
                else if (zx < -0.5f)
                {
                    dir = Directions.TopLeft;    //左上
                }
                else if (zx < 0.5f)
                {
                    dir = Directions.Left;    //左
                }
                else if (zx < 5f)
                {
                    dir = Directions.DownLeft;    //左下
                }
                else
                {
                    dir = Directions.Down;    //下
                }
            }
            else
            {
                // A vertical vector chooses by the sign of y; (0, 0) keeps 0.
                if (pos.y > 0)
                {
                    dir = Directions.Top;    //上
                }
                else if (pos.y < 0)
                {
                    dir = Directions.Down;    //下
                }
            }
            return dir;
        }

        public static float GetAngleByVector2(Vector2 pos)
        {
            // For (1, 0) the cross with up has z = 1, giving +90, so the result is 45.
            float angle = Angle_180(pos, Vector2.up);
            return angle - 45;
        }

        public static float Angle_180(Vector2 from, Vector2 to)
        {
            Vector3 cross = Vector3.zero;
            Vector3 fromVector = new Vector3(from.x, from.y, 0);
            Vector3 toVector = new Vector3(to.x, to.y, 0);
            cross = Vector3.Cross(fromVector, toVector);
            // A positive z in the cross product means to lies counterclockwise of from; collinear
            // vectors (z = 0) take the negative branch.
            if (cross.z > 0)
            {
                return Vector2.Angle(from, to);
            }
            else
            {
                return -Vector2.Angle(from, to);
            }
        }
    }
}
