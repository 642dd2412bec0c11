/*
 * Builds request signatures. ksort joins the parameters as key=value pairs in ordinal key order,
 * GetMd5 hashes the UTF-8 bytes of that string to lowercase hex, and GetTimeStamp supplies the
 * current Unix seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 请求签名：参数按键排序拼成 k=v&amp;k=v，_sign 是这个串的 MD5
/// </summary>
public class NetEncryptManager
{
    private static NetEncryptManager pInstance;

    public static NetEncryptManager GetInstance()
    {
        if (pInstance == null)
            pInstance = new NetEncryptManager();
        return pInstance;
    }

    //Unix 时间戳（秒）
    public string GetTimeStamp()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
    }

    public string ksort(Dictionary<string, string> diction)
    {
        // Ordinal order compares char codes, so "B" sorts before "a". Values are not URL encoded,
        // e.g. {b:2,a:1} gives "a=1&b=2".
        return string.Join("&", diction.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Key + "=" + kv.Value));
    }

    //小写十六进制 MD5
    public string GetMd5(string str)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            return string.Concat(hash.Select(b => b.ToString("x2")));
        }
    }
}
