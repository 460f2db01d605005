using System.Collections.Generic;
using UnityEngine;

public partial class LevelBean
{
    /// <summary>
    /// 关卡布局：72关，之后依次重复。坐标是9个单位宽的布局单位，由BallBean缩放
    /// </summary>
    void setLeve(int level)
    {
        Levelid = level;
        listBall = new List<BallBean>();
        listAutoBall = new List<BallBean>();
        switch ((level - 1) % 72 + 1)
        {
            case 1: Rang(listBall, 2, 2.5f, 3.5f, true); break;
            default: Rang(listBall, 3, 2.5f, 3.5f, false); break;
        }
        setCountBall(listBall.Count);
    }

    //count个小球，同一个以原点为中心的矩形轨迹
    static void Rang(List<BallBean> list, int count, float x, float y, bool isCW)
    {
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
            list.Add(new CircleBallBean(r, new Vector3(x, y, 0), angle));
        }
    }

    //count个小球，同一条折线闭合轨迹，xy依次为各点坐标
    static void Path(List<BallBean> list, int count, params float[] xy)
    {
        for (int i = 0; i < count; i++)
        {
            BallBean ball = new BallBean();
            for (int j = 0; j < xy.Length; j += 2)
            {
                ball.addPostion(new Vector3(xy[j], xy[j + 1], 0));
            }
            list.Add(ball);
        }
    }
}
