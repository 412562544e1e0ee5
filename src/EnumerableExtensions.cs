/*
 * Randomly reorders a sequence lazily, with an optional caller-supplied System.Random. The
 * arguments are checked at call time, but the copy and shuffle happen only when the result is
 * enumerated.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public static class EnumerableExtensions
{
    /// <summary>
    /// Randomises the enumeration order
    /// </summary>
    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source)
    {
        return Shuffle(source, new System.Random());
    }

    /// <summary>
    /// Randomises the enumeration order using a seed
    /// </summary>
    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source, System.Random rng)
    {
        if (source == null) throw new System.ArgumentNullException("source");
        if (rng == null) throw new System.ArgumentNullException("rng");

        return ShuffleIterator(source, rng);
    }

    private static IEnumerable<T> ShuffleIterator<T>(
    this IEnumerable<T> source, System.Random rng)
    {
        List<T> buffer = source.ToList();
        for (int i = 0; i < buffer.Count; i++)
        {
            // Picks from the not-yet-yielded tail [i, Count). Moving buffer[i] into slot j keeps
            // every remaining item in that tail, as in a Fisher–Yates shuffle.
            int j = rng.Next(i, buffer.Count);
            yield return buffer[j];

            buffer[j] = buffer[i];
        }
    }
}
