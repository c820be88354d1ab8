/*
 * Stores an int as 32 chars, one per bit, with the most significant bit first and each bit flipped
 * ('0' means 1). For example, 5 leaves '0' at indexes 29 and 31 and '1' everywhere else. getValue
 * reverses this.
 */
using UnityEngine;

public class EthSecureNumber
{
    public EthSecureNumber(int defValue = 0)
    {
        setValue(defValue);
    }

    private char[] code = new char[32];
    public void add(int number)
    {
        setValue(getValue() + number);
    }

    public void setValue(int number)
    {
        for (int i = 0; i < 32; i++)
        {
            code[31 - i] = ((number >> i) & 1) == 1 ? '0' : '1';
        }
    }

    public int getValue()
    {
        int number = 0;
        for (int i = 0; i < 32; i++)
        {
            number = number << 1 | (code[i] == '1' ? 0 : 1);
        }
        return number;
    }
}
