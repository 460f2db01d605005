/*
 * Fills a LevelBean with its moving balls for a level number. setLevel replaces listBall and
 * listAutoBall with empty lists, picks one of 72 layouts by cycling the level number, and calls
 * the builders Rang, Circle and Path, each of which adds count balls with the same track arguments
 * to the list it is given. Only listBall's size is passed to setCountBall, so balls placed in
 * listAutoBall never add to that count.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class LevelBean
{
    /// <summary>
    /// 关卡布局：72关，之后依次重复。坐标是9个单位宽的布局单位，由BallBean缩放
    /// </summary>
    void setLevel(int level)
    {
        // Fresh lists on every call mean a second setLevel replaces the previous layout instead of
        // adding to it.
        Levelid = level;
        listBall = new List<BallBean>();
        listAutoBall = new List<BallBean>();
        // The cycle maps 1 to 72 onto themselves, 73 to 1 and 144 to 72; level 0 gives (-1 % 72) +
        // 1 = 0, which matches no case and leaves both lists empty.
        switch ((level - 1) % 72 + 1)
        {
            // Rang takes a ball count, x and y values for its rectangle and a direction flag;
            // Circle a count, radius, center x and y and an angle; Path a count followed by x, y
            // pairs.
            case 1: Rang(listBall, 2, 2.5f, 3.5f, true); break;
            case 2: Rang(listBall, 2, 3, 3, false); break;
            case 3: Rang(listBall, 3, 3, 4, true); break;
            // Layout 4 puts two balls on one radius-2.5 circle around the origin with angle 90.
            case 4: Circle(listBall, 2, 2.5f, 0, 0, 90); break;
            case 5: Rang(listBall, 3, 2, 5, false); break;
            // Layout 6 gives three balls on the triangle (0,4), (3.5,-2), (-3.5,-2).
            case 6: Path(listBall, 3, 0, 4, 3.5f, -2, -3.5f, -2); break;
            case 7: Circle(listBall, 3, 3, 0, 0, 270); break;
            case 8: Rang(listBall, 4, 3.5f, 5, true); break;
            case 9: Path(listBall, 3, 0, 5, 3.5f, 0, 0, -5, -3.5f, 0); break;
            // Two 6 by 3.9 rectangles, one spanning y 1.6 to 5.5 and its mirror spanning -5.5 to
            // -1.6, each listing its corners counterclockwise with y up.
            case 10:
                Path(listBall, 2, -3, 1.6f, 3, 1.6f, 3, 5.5f, -3, 5.5f);
                Path(listBall, 2, -3, -1.6f, -3, -5.5f, 3, -5.5f, 3, -1.6f);
                break;
            case 11: Circle(listBall, 2, 2, 0, 3, 90); Circle(listBall, 2, 2, 0, -3, 270); break;
            // Layout 12 puts five balls in listBall, three from one Rang call and two from
            // another.
            case 12: Rang(listBall, 3, 3.5f, 6, true); Rang(listBall, 2, 1.5f, 3, false); break;
            case 13: Circle(listBall, 2, 3.2f, 0, 0, 0); Circle(listBall, 2, 1.5f, 0, 0, 180); break;
            case 14:
                Path(listBall, 2, -3.5f, -5, -3.5f, 5, -0.5f, 5, -0.5f, -5);
                Path(listBall, 2, 0.5f, 5, 3.5f, 5, 3.5f, -5, 0.5f, -5);
                break;
            case 15:
                Circle(listBall, 2, 1.8f, 0, 3.8f, 90);
                Rang(listBall, 2, 3, 1.2f, true);
                Circle(listBall, 2, 1.8f, 0, -3.8f, 270);
                break;
            // The upper triangle points up to (0,6) from the line y=1.5 and the lower one points
            // down to (0,-6) from y=-1.5.
            case 16: Path(listBall, 2, 0, 6, 3.5f, 1.5f, -3.5f, 1.5f); Path(listBall, 2, 0, -6, -3.5f, -1.5f, 3.5f, -1.5f); break;
            case 17: Rang(listBall, 2, 3.5f, 6.5f, false); Circle(listBall, 3, 2.5f, 0, 0, 90); break;
            case 18:
                Path(listBall, 2, -3, 1.6f, 3, 1.6f, 3, 5.5f, -3, 5.5f);
                Circle(listBall, 2, 0.5f, 0, 0, 0);
                Path(listBall, 2, -3, -1.6f, -3, -5.5f, 3, -5.5f, 3, -1.6f);
                break;
            case 19: Rang(listBall, 1, 3, 2, true); Rang(listBall, 1, 2, 3, true); break;
            case 20: Rang(listBall, 2, 3.5f, 1.5f, true); Rang(listBall, 1, 1.5f, 3.5f, false); break;
            // The two circles, radius 2.5 with centers at x -1 and 1, overlap across the middle,
            // and their angles differ by 180.
            case 21: Circle(listBall, 1, 2.5f, -1, 0, 0); Circle(listBall, 1, 2.5f, 1, 0, 180); break;
            case 22: Rang(listBall, 1, 3, 1.5f, true); Circle(listBall, 1, 2.2f, 0, 0, 90); break;
            case 23: Rang(listBall, 2, 3, 2, false); Rang(listBall, 2, 2, 3, false); break;
            case 24: Circle(listBall, 2, 2.5f, 0, 1.2f, 90); Circle(listBall, 2, 2.5f, 0, -1.2f, 270); break;
            case 25: Path(listBall, 2, 0, 4, 3, 0, 0, -4, -3, 0); Rang(listBall, 1, 2.5f, 2.5f, true); break;
            case 26: Rang(listBall, 1, 3.5f, 1, true); Rang(listBall, 1, 1, 3.5f, true); Circle(listBall, 1, 2.2f, 0, 0, 45); break;
            case 27: Rang(listBall, 2, 3, 1.5f, true); Rang(listBall, 2, 1.5f, 3, false); Circle(listBall, 1, 1, 0, 0, 0); break;
            // Layout 28 is the first to put a ball in listAutoBall; layouts 1 to 27 fill only
            // listBall.
            case 28: Rang(listBall, 2, 3, 4, true); Circle(listAutoBall, 1, 1.5f, 0, 0, 0); break;
            case 29: Rang(listBall, 2, 3, 3, true); Rang(listAutoBall, 1, 1.5f, 5, false); break;
            case 30: Circle(listBall, 2, 2.5f, 0, 0, 90); Path(listAutoBall, 1, -3.5f, 0.3f, 3.5f, 0.3f, 3.5f, -0.3f, -3.5f, -0.3f); break;
            case 31:
                Rang(listBall, 3, 3, 5, false);
                Circle(listAutoBall, 1, 1.5f, 0, 2, 0);
                Circle(listAutoBall, 1, 1.5f, 0, -2, 180);
                break;
            case 32:
                Path(listBall, 2, -3, 1.6f, 3, 1.6f, 3, 5.5f, -3, 5.5f);
                Path(listBall, 2, -3, -1.6f, -3, -5.5f, 3, -5.5f, 3, -1.6f);
                // This rectangle is 0.1 wide and 13 tall, nearly a vertical line along x=0 through
                // the 3.2-unit gap between the two rectangles above.
                Path(listAutoBall, 1, -0.05f, 6.5f, 0.05f, 6.5f, 0.05f, -6.5f, -0.05f, -6.5f);
                break;
            case 33: Circle(listBall, 3, 2.5f, 0, 0, 0); Rang(listAutoBall, 1, 3.2f, 0.8f, true); break;
            case 34: Rang(listBall, 2, 2, 5, true); Rang(listAutoBall, 1, 3.5f, 2, false); break;
            case 35:
                Circle(listBall, 2, 2, 0, 3, 90);
                Circle(listBall, 2, 2, 0, -3, 90);
                // A 7 by 0.1 rectangle along y=0, between the two circles of radius 2 centered at
                // y 3 and -3, which reach no closer than y 1 and -1.
                Path(listAutoBall, 1, -3.5f, 0.05f, 3.5f, 0.05f, 3.5f, -0.05f, -3.5f, -0.05f);
                break;
            case 36: Rang(listBall, 3, 3, 3, true); Circle(listAutoBall, 1, 2, 0, 0, 0); Circle(listAutoBall, 1, 2, 0, 0, 180); break;
            case 37: Rang(listBall, 2, 3, 2, true); Rang(listBall, 2, 2, 3, true); break;
            case 38: Circle(listBall, 2, 2.5f, -0.8f, 0, 0); Circle(listBall, 2, 2.5f, 0.8f, 0, 180); break;
            case 39: Rang(listBall, 3, 3.5f, 2.5f, false); Circle(listBall, 2, 2, 0, 0, 90); break;
            case 40: Path(listBall, 3, 0, 5, 3.5f, 0, 0, -5, -3.5f, 0); Rang(listBall, 2, 3, 2, true); break;
            case 41: Rang(listBall, 2, 3.5f, 1.2f, true); Rang(listBall, 2, 1.2f, 3.5f, true); break;
            case 42: Circle(listBall, 2, 2, -1.2f, 1.2f, 0); Circle(listBall, 2, 2, 1.2f, -1.2f, 180); break;
            case 43: Rang(listBall, 3, 2.5f, 4, true); Rang(listBall, 2, 3.5f, 2, false); break;
            case 44: Path(listBall, 2, -3.5f, -4, -3.5f, 4, 1, 4, 1, -4); Path(listBall, 2, 3.5f, 4, 3.5f, -4, -1, -4, -1, 4); break;
            case 45: Rang(listBall, 2, 3.5f, 3.5f, true); Circle(listBall, 2, 2.4f, 0, 0, 0); Rang(listBall, 1, 1, 1, false); break;
            case 46:
                Circle(listBall, 3, 2.5f, 0, 0, 90);
                Circle(listAutoBall, 1, 1.2f, 0, 0, 0);
                Circle(listAutoBall, 1, 3.4f, 0, 0, 180);
                break;
            case 47: Rang(listBall, 2, 3, 4, true); Circle(listAutoBall, 1, 2, 0, 2, 0); break;
            case 48:
                Circle(listBall, 2, 2, 0, 2.2f, 90);
                Circle(listBall, 2, 2, 0, -2.2f, 270);
                Rang(listAutoBall, 1, 3.5f, 0.5f, true);
                break;
            case 49: Rang(listBall, 3, 3.5f, 5, false); Circle(listAutoBall, 1, 2.5f, 0, 0, 0); break;
            case 50:
                Circle(listBall, 2, 3, 0, 0, 0);
                Circle(listAutoBall, 1, 1.2f, 0, 0, 0);
                Circle(listAutoBall, 1, 1.2f, 0, 0, 180);
                break;
            // As in layout 32, a 0.1-wide upright rectangle, here 12 tall.
            case 51: Rang(listBall, 3, 3, 2.5f, true); Path(listAutoBall, 1, -0.05f, 6, 0.05f, 6, 0.05f, -6, -0.05f, -6); break;
            case 52: Circle(listBall, 3, 3, 0, 1, 90); Circle(listAutoBall, 1, 2, 0, -1, 0); break;
            case 53: Rang(listBall, 2, 2.5f, 5, true); Rang(listBall, 2, 3.5f, 1.5f, false); Circle(listAutoBall, 1, 0.8f, 0, 0, 0); break;
            case 54:
                Circle(listBall, 2, 2.5f, -0.8f, 0, 0);
                Circle(listBall, 2, 2.5f, 0.8f, 0, 180);
                Circle(listAutoBall, 1, 1, 0, 4.5f, 0);
                break;
            case 55:
                Rang(listBall, 3, 3, 4, true);
                Circle(listAutoBall, 1, 1, 0, 2.5f, 0);
                Circle(listAutoBall, 1, 1, 0, -2.5f, 180);
                break;
            case 56: Circle(listBall, 3, 2.8f, 0, 0, 0); Rang(listAutoBall, 1, 3.5f, 1, true); break;
            case 57:
                Path(listBall, 2, -3, 1.6f, 3, 1.6f, 3, 5.5f, -3, 5.5f);
                Path(listBall, 2, -3, -1.6f, -3, -5.5f, 3, -5.5f, 3, -1.6f);
                Circle(listAutoBall, 1, 2, 0, 3.3f, 0);
                Circle(listAutoBall, 1, 2, 0, -3.3f, 180);
                break;
            // The track is a 7 by 0.01 rectangle just below y=0.
            case 58: Rang(listBall, 3, 3.5f, 3, true); Path(listAutoBall, 1, -3.5f, 0, 3.5f, 0, 3.5f, -0.01f, -3.5f, -0.01f); break;
            case 59:
                Circle(listBall, 2, 2.5f, 0, 1.5f, 90);
                Rang(listBall, 2, 3, 1.5f, false);
                Circle(listAutoBall, 1, 1.5f, 0, -3, 0);
                break;
            case 60:
                Rang(listBall, 4, 3.5f, 5.5f, false);
                Circle(listAutoBall, 1, 1.5f, 0, 2.5f, 0);
                Circle(listAutoBall, 1, 1.5f, 0, -2.5f, 180);
                break;
            case 61: Rang(listBall, 2, 3, 2, true); Rang(listBall, 2, 2, 3, true); Circle(listAutoBall, 1, 1, 0, 0, 0); break;
            case 62:
                Circle(listBall, 3, 3, 0, 0, 0);
                Rang(listAutoBall, 1, 2, 2, true);
                // Its corners (-2,-2), (-2,2), (2,2), (2,-2) outline a 4 by 4 square, listed
                // clockwise with y up.
                Path(listAutoBall, 1, -2, -2, -2, 2, 2, 2, 2, -2);
                break;
            case 63:
                Rang(listBall, 2, 3.5f, 2.8f, false);
                Circle(listBall, 2, 1.8f, 0, 0, 90);
                Circle(listAutoBall, 1, 0.5f, 0, 5, 0);
                break;
            case 64: Rang(listBall, 3, 3, 3, true); Circle(listBall, 2, 2, 0, 0, 0); Rang(listAutoBall, 1, 3.5f, 0.6f, false); break;
            case 65:
                Circle(listBall, 2, 2.5f, -1, 1, 0);
                Circle(listBall, 2, 2.5f, 1, -1, 180);
                Rang(listAutoBall, 1, 3.5f, 5.5f, true);
                break;
            case 66:
                Rang(listBall, 2, 3, 4, true);
                Rang(listBall, 2, 2, 2, false);
                Circle(listAutoBall, 1, 3, 0, 0, 0);
                Circle(listAutoBall, 1, 1, 0, 0, 180);
                break;
            case 67:
                Path(listBall, 3, 0, 5, 3.5f, 0, 0, -5, -3.5f, 0);
                Circle(listBall, 2, 1.2f, 0, 0, 0);
                Rang(listAutoBall, 1, 3.5f, 6.5f, true);
                break;
            case 68:
                Circle(listBall, 2, 2, 0, 2.5f, 0);
                Circle(listBall, 2, 2, 0, -2.5f, 180);
                Rang(listBall, 1, 3, 1, true);
                // A 0.6 by 12 rectangle centered on x=0.
                Path(listAutoBall, 1, -0.3f, 6, 0.3f, 6, 0.3f, -6, -0.3f, -6);
                break;
            case 69: Rang(listBall, 3, 3.5f, 2, true); Rang(listBall, 2, 2, 4, false); Circle(listAutoBall, 1, 1.5f, 0, 0, 0); break;
            case 70: Circle(listBall, 3, 2.7f, 0, 0, 90); Rang(listBall, 2, 1.3f, 1.3f, true); Rang(listAutoBall, 1, 3.6f, 5, false); break;
            // Layout 71 has the most builder calls: listBall gets 2 + 2 + 1 = 5 balls and
            // listAutoBall 2, so setCountBall receives 5.
            case 71:
                Rang(listBall, 2, 3, 3, true);
                Rang(listBall, 2, 3.5f, 1.5f, false);
                Circle(listBall, 1, 2, 0, 0, 0);
                Circle(listAutoBall, 1, 0.8f, 0, 0, 90);
                Rang(listAutoBall, 1, 1.5f, 6, true);
                break;
            case 72: Rang(listBall, 3, 3, 4, true); Circle(listBall, 2, 2, 0, 0, 0); Rang(listAutoBall, 1, 3.6f, 6, false); break;
        }
        setCountBall(listBall.Count);
    }

    //count个小球，同一个以原点为中心的矩形轨迹
    static void Rang(List<BallBean> list, int count, float x, float y, bool isCW)
    {
        // Every ball of one call gets the same x, y and isCW; the loop itself sets nothing that
        // tells them apart.
        for (int i = 0; i < count; i++)
        {
            BallBean ball = new BallBean();
            ball.addRang(x, y, isCW);
            list.Add(ball);
        }
    }

    //count个小球，同一个圆形轨迹
    static void Circle(List<BallBean> list, int count, float r, float x, float y, float angle)
    {
        for (int i = 0; i < count; i++)
        {
            // The center is placed on the z=0 plane, and each ball is a CircleBallBean added as a
            // BallBean.
            list.Add(new CircleBallBean(r, new Vector3(x, y, 0), angle));
        }
    }

    //count个小球，同一条折线闭合轨迹，xy依次为各点坐标
    static void Path(List<BallBean> list, int count, params float[] xy)
    {
        for (int i = 0; i < count; i++)
        {
            // Every ball of the call gets its own BallBean holding the same points in the same
            // order.
            BallBean ball = new BallBean();
            // Points are read two numbers at a time; an odd count of numbers makes xy[j + 1] read
            // past the end and throw IndexOutOfRangeException.
            for (int j = 0; j < xy.Length; j += 2)
            {
                ball.addPosition(new Vector3(xy[j], xy[j + 1], 0));
            }
            list.Add(ball);
        }
    }
}
