namespace BRARANIX.LabCalc.Environment.Utilities
{
    using BRARANIX.LabCalc.TestData.DataModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class IntervalsExtensions
    {
        /// <summary>
        /// Merges intervals that overlap or touch into a list ordered by From. Null input throws,
        /// empty input gives an empty list, and the input is enumerated more than once.
        /// </summary>
        public static IList<Interval> Shrink(this IEnumerable<Interval> intervals)
        {
            if (intervals == null)
            {
                throw new ArgumentNullException(nameof(intervals));
            }

            if (!intervals.Any())
            {
                return new List<Interval>(0);
            }

            // The list starts with the first element, which then merges with itself in the loop
            // below.
            var result = new List<Interval> { intervals.First() };

            foreach (var interval in intervals)
            {
                var mergedWithCurrent = false;
                for (int i = 0; i < result.Count; i++)
                {
                    if (CanBeMerged(result[i], interval))
                    {
                        result[i] = Merge(interval, result[i]);
                        mergedWithCurrent = true;

                        // if we are not last and neighbor can be merged too, merging the neighbor
                        while (result.Count - i > 1 && CanBeMerged(result[i], result[i + 1]))
                        {
                            // One merge can bridge two neighbours, for example [1,3] and [6,8]
                            // with [4,5] joined become [1,8]. Neighbours are absorbed until none
                            // overlaps.
                            result[i] = Merge(result[i], result[i + 1]);

                            // .. and now we have duplications
                            result.RemoveAt(i + 1);
                        }

                        break;
                    }
                }

                // found no candidates, so interval should be inserted
                if (!mergedWithCurrent)
                {
                    var inserted = false;
                    for (int i = 0; i < result.Count; i++)
                    {
                        //current interval goes before found
                        if (interval.From < result[i].From)
                        {
                            // The loop breaks right after this insert, so the increment of i has
                            // no effect.
                            result.Insert(i++, interval);
                            inserted = true;
                            break;
                        }
                    }
                    if (!inserted)
                    {
                        result.Add(interval);
                    }
                }
            }

            return result;
        }

        private static bool CanBeMerged(Interval value1, Interval value2)
        {
            // validity of Interval usage requires To property be never less than From
            return (value2.From - value1.To <= 1) && !(value1.From - value2.To > 1);
        }

        private static Interval Merge(Interval value1, Interval value2)
        {
            return new Interval(Math.Min(value1.From, value2.From), Math.Max(value1.To, value2.To));
        }
    }
}
