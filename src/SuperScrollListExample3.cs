/*
 * Builds random strings of letters and digits: each of the length positions takes one of the 62
 * characters in Letters, picked by one shared System.Random.
 */
using UnityEngine;

public class SuperScrollListExample3 : MonoBehaviour
{
    const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
    static readonly System.Random random = new System.Random();

    /// <summary>
    /// 生成指定长度的随机字符串（字母和数字）
    /// </summary>
    public static string GetRandomString(int length)
    {
        char[] chars = new char[length];
        for (int i = 0; i < length; i++)
        {
            chars[i] = Letters[random.Next(Letters.Length)];
        }
        return new string(chars);
    }
}
