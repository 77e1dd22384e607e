/*
 * Shared helpers for the skill ring: a flag enum of slide directions, plus static tests that turn
 * touch positions into a direction or a circle hit. GetSlideDirection returns only the four
 * cardinal values or None; none of this code produces the diagonal or grouped flags.
 */
using UnityEngine;

public abstract class SkillUIGestureRecognizer
{
    /// <summary>
    /// Single directions are bits 0 to 7 and each named group is a bitwise union of them, so a
    /// value can be tested with a mask such as (d &amp; Cardinal) != 0.
    /// </summary>
    [System.Flags]
    public enum SlideDirections
    {
        Left        = 1 << 0,
        Right       = 1 << 1,
        Up          = 1 << 2,
        Down        = 1 << 3,

        UpLeft      = 1 << 4,
        DownLeft    = 1 << 5,
        UpRight     = 1 << 6,
        DownRight   = 1 << 7,

        Horizontal  = Left | Right,
        Vertical    = Up | Down,
        Cardinal    = Horizontal | Vertical,

        DiagonalUp      = UpLeft | UpRight,
        DiagonalDown    = DownLeft | DownRight,
        DiagonalLeft    = UpLeft | DownLeft,
        DiagonalRight   = UpRight | DownRight,

        Diagonal      = DiagonalUp | DiagonalDown,
        
        RightSide   = Right | DiagonalRight,
        LeftSide    = Left | DiagonalLeft,
        TopSide     = Up | DiagonalUp,
        BottomSide  = Down | DiagonalDown,
        
        UpRightUp       = Up | UpRight,
        UpRightRight    = Right | UpRight,
        DownRightRight  = Right | DownRight,
        DownRightDown   = Down | DownRight,
        DownLeftDown    = Down | DownLeft,
        DownLeftLeft    = Left | DownLeft,
        UpLeftLeft      = Left | UpLeft,
        UpLeftUp        = Up | UpLeft,
        
        None = 0,
        All = Cardinal | Diagonal
    }
    
    /// <summary>
    /// The Atan2 angle is wrapped into 0 to 360 and then mirrored, so straight up (90) becomes 270
    /// and maps to Up, and straight down becomes 90 and maps to Down. Each direction owns an 80
    /// degree sector, with 10 degree gaps that return None; e.g. a slide of (1, 1) gives 45, which
    /// mirrors to 315, falls in a gap and yields None.
    /// </summary>
    public static SlideDirections GetSlideDirection(Vector2 startPoint, Vector2 endPoint)
    {
        Vector2 normal = (endPoint - startPoint).normalized;
        float theta = Mathf.Atan2(normal.y, normal.x) * Mathf.Rad2Deg;
        if (theta < 0) {
            theta = 360 + theta;
        }

        theta = 360 - theta;

        SlideDirections slideDirection = SlideDirections.None;
        if (theta >= 50  &&  theta <= 130) {
            slideDirection = SlideDirections.Down;
        }
        else if (theta >= 140  &&  theta <= 220) {
            slideDirection = SlideDirections.Left;
        }
        else if (theta >= 230  &&  theta <= 310) {
            slideDirection = SlideDirections.Up;
        }
        else if (theta >= 320  ||  theta <= 40) {
            slideDirection = SlideDirections.Right;
        }

        return slideDirection;
    }

    /// <summary>
    /// Compares squared distances to avoid a square root; a point exactly on the edge counts as
    /// inside, and IsOutsideCircle is its exact complement.
    /// </summary>
    public static bool IsInsideCircle (Vector2 whereTouchIs, Vector2 center, float r)
    {
        float dx = whereTouchIs.x - center.x;
        float dy = whereTouchIs.y - center.y;
        if (((dx*dx) + (dy*dy)) <= r*r) {
            return true;
        }
        return false;
    }
    
    public static bool IsOutsideCircle (Vector2 whereTouchIs, Vector2 center, float r)
    {
        float dx = whereTouchIs.x - center.x;
        float dy = whereTouchIs.y - center.y;
        if (((dx*dx) + (dy*dy)) > r*r) {
            return true;
        }
        return false;
    }   
}
