using System;
using System.Collections.Generic;
using System.Linq;

namespace MoreLinq
{
    static class MoreEnumerable
    {
        /// <summary>
        /// Returns a sequence that is prefixed with a value.
        /// </summary>
        /// <typeparam name="TSource">Type of elements in <paramref name="source"/> sequence.</typeparam>
        /// <param name="source">The sequence to prepend.</param>
        /// <param name="value">The value to prepend.</param>
        /// <returns>A sequence with <paramref name="value"/> prepended to <paramref name="source"/>.</returns>

        public static IEnumerable<TSource> Prepend<TSource>(this IEnumerable<TSource> source,
                                                            TSource value)
        {
            // Checked eagerly because this is not an iterator, so a null source throws at the
            // call, not at enumeration.
            if (source == null)
                throw new ArgumentNullException("source");

            // Deferred: source is not read until the result is enumerated.
            return Enumerable.Repeat(value, 1).Concat(source);
        }

        /// <summary>
        /// Single element of a sequence or a default value if the sequence 
        /// is empty; this method also throws an exception if the sequence contains 
        /// more than one element.
        /// </summary>
        /// <typeparam name="TSource">Type of elements in <paramref name="source"/> sequence.</typeparam>
        /// <param name="source">The sequence to take the single element from.</param>
        /// <param name="fallback">
        /// A function to retrieve a fallback value if <paramref name="source"/> is empty.
        /// </param>
        /// <returns>
        /// The single element of the input sequence, or the result of invoking <paramref name="fallback"/> 
        /// if the sequence contains no elements.
        /// </returns>

        public static TSource SingleOrFallback<TSource>(this IEnumerable<TSource> source,
                                                        Func<TSource> fallback)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (fallback == null)
                throw new ArgumentNullException("fallback");

            // Lists are judged by Count without enumerating; a count of two or more falls through
            // to the throw.
            var list = source as IList<TSource>;
            if (list != null)
            {
                switch (list.Count)
                {
                    // fallback runs only when the sequence is empty, never otherwise.
                    case 0: return fallback();
                    case 1: return list[0];
                }
            }
            else
            {
                using (var e = source.GetEnumerator())
                {
                    if (!e.MoveNext())
                        return fallback();
                    var result = e.Current;
                    // At most two elements are read, so a long or endless sequence still throws
                    // promptly.
                    if (!e.MoveNext())
                        return result;
                }
            }

            throw new InvalidOperationException("Sequence contains more than one element");
        }
    }
}
