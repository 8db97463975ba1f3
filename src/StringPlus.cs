/*
 * Wraps a StringBuilder so that text can be built with + and with implicit conversions. Each +
 * appends to the same builder and returns that same instance, so the left operand is changed in
 * place and not copied.
 */
using UnityEngine;
using System.Text;

public class StringPlus
{
    /** 缓冲区 */
    protected StringBuilder Builder;

    /** 实例化拼接器 */
    public StringPlus()
    {
        this.Builder = new StringBuilder();
    }

    /** 隐式转 */
    public static implicit operator StringPlus(string value)
    {
        // Converting from a string always creates a new builder, so a chain that starts from a
        // string never changes another instance.
        StringPlus sp = new StringPlus();
        sp.Builder.Append(value);
        return sp;
    }

    /** 加上字符串 */
    public static StringPlus operator +(StringPlus self, string value)
    {
        self.Builder.Append(value);
        return self;
    }

    /** 加上对象 */
    public static StringPlus operator +(StringPlus self, object value)
    {
        self.Builder.Append(value);
        return self;
    }

    /** 反向转 */
    public static implicit operator string(StringPlus value)
    {
        return value.ToString();
    }

    /** 获取字符串 */
    public override string ToString()
    {
        return Builder.ToString();
    }
}
