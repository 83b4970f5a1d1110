/*
 * Makes random strings of lower-case letters and digits, and formats the current local time.
 */
using System;
using System.Text;

public class MyUnit {
    protected static Random rand = new Random();
    const string randChars = "abcdefghijklmnopqrstuvwxyz0123456789";

    public static string makeRandString(int length) {
        StringBuilder sb = new StringBuilder();
        // Locking the shared Random keeps concurrent callers from corrupting its state, because
        // System.Random is not thread-safe.
        lock (rand) {
            for (int i = 0; i < length; i++) {
                sb.Append(randChars[rand.Next(randChars.Length)]);
            }
        }
        return sb.ToString();
    }

    public static string makeTimeString(string format) {
        return DateTime.Now.ToString(format);
    }
}
