/*
 * Keeps money and fan counts as Securelong values, which store each number plus a random offset so
 * the raw field differs from the real value.
 */
using UnityEngine;


public class Static_Data
{
    
    public Securelong Money;
    public Securelong Fans;
    
    
}

public struct Securelong
{
    private long offset;
    private long value;

    public Securelong(long value)
    {
        // The offset ranges from -1000 to 999. For example, value 50 with offset -20 is stored as
        // 30, and GetValue returns 50.
        offset = UnityEngine.Random.Range(-1000, 1000);
        this.value = value + offset;
    }

    public long GetValue()
    {
        return value - offset;
    }

    public override string ToString()
    {
        return GetValue().ToString();
    }

    /// <summary>
    /// Each operator decodes both sides and builds a new value with a fresh offset. Division by
    /// zero throws, and overflow follows the usual long rules.
    /// </summary>
    public static Securelong operator +(Securelong d1, Securelong d2)
    {
        return new Securelong(d1.GetValue() + d2.GetValue());
    }
    
    public static Securelong operator *(Securelong d1, Securelong d2)
    {
        return new Securelong(d1.GetValue() * d2.GetValue());
    }

    public static bool operator >=(Securelong d1, Securelong d2)
    {
        
        if (d1.GetValue() >= d2.GetValue())
        { return true; }
        else { return false; }
    
    }
    
    public static bool operator <=(Securelong d1, Securelong d2)
    {
        if (d1.GetValue() <= d2.GetValue())
        { return true; }
        else { return false; }
    }

    public static Securelong operator -(Securelong d1, Securelong d2)
    {
        return new Securelong(d1.GetValue() - d2.GetValue());
    }

    public static Securelong operator /(Securelong d1, Securelong d2)
    {
        return new Securelong(d1.GetValue() / d2.GetValue());
    }

    /// <summary>
    /// Lets a Securelong be used wherever a long is expected.
    /// </summary>
    public static implicit operator long(Securelong f)
    {
        return f.GetValue();
    }
}
