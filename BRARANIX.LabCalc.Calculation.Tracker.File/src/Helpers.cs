/*
 * Provides extension helpers for arrays and sequences: appending one item to an array by copying
 * into a new array, plus LINQ-style Concat and FirstOrDefault. A null argument raises a plain
 * Exception whose message names the argument. Concat checks its arguments as soon as it is called
 * and then hands the work to a separate lazy iterator.
 */
using System;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    public static class Helpers
    {
		/// <summary>
		/// Returns a new array one element longer with item placed last, and leaves target
		/// unchanged; for example [1,2] plus 3 gives [1,2,3].
		/// </summary>
		public static T[] Add<T>(this T[] target, T item)
		{
			T[] result = new T[target.Length + 1];
			target.CopyTo(result, 0);
			result[target.Length] = item;
			return result;
		}

		public static IEnumerable<TSource> Concat<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second)
		{
			bool flag = first == null;
			if (flag)
			{
				throw new Exception(string.Format("ArgumentNull={0}", "first"));
			}
			bool flag2 = second == null;
			if (flag2)
			{
				throw new Exception(string.Format("ArgumentNull={0}", "second"));
			}
			// The null checks sit outside the yield-based iterator so they run at call time rather
			// than on the first MoveNext.
			return ConcatIterator<TSource>(first, second);
		}

		public static IEnumerable<TSource> ConcatIterator<TSource>(IEnumerable<TSource> first, IEnumerable<TSource> second)
		{
			foreach (TSource e in first)
			{
				yield return e;
			}
			foreach (TSource e in second)
			{
				yield return e;
			}
		}
		public static TSource FirstOrDefault<TSource>(this IEnumerable<TSource> source)
		{
			bool flag = source == null;
			if (flag)
			{
				throw new Exception(string.Format("source"));
			}
			// A list is read by index, so nothing is enumerated; an empty list falls through to
			// default(TSource).
			IList<TSource> list = source as IList<TSource>;
			bool flag2 = list != null;
			TSource result;
			if (flag2)
			{
				bool flag3 = list.Count > 0;
				if (flag3)
				{
					result = list[0];
					return result;
				}
			}
			else
			{
				using (IEnumerator<TSource> enumerator = source.GetEnumerator())
				{
					bool flag4 = enumerator.MoveNext();
					if (flag4)
					{
						result = enumerator.Current;
						return result;
					}
				}
			}
			result = default(TSource);
			return result;
		}
		public static TSource FirstOrDefault<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
		{
			bool flag = source == null;
			if (flag)
			{
				throw new Exception(string.Format("source"));
			}
			bool flag2 = predicate == null;
			if (flag2)
			{
				throw new Exception(string.Format("predicate"));
			}
			foreach (TSource tsource in source)
			{
				bool flag3 = predicate(tsource);
				if (flag3)
				{
					return tsource;
				}
			}
			return default(TSource);
		}
	}
}
