#if NET48

#nullable enable

using Sorting;
using Sorting2;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;



namespace DynamicSorting
{
    /// <summary>
    /// Builds dynamically constructed comparisons for a particular <see cref="Type"/>.
    /// </summary>
    /// <typeparam name="T">The type that this comparer should be able to compare.</typeparam>
    internal class ComparerFactory<T> : SortHelpers
    {
        /// <summary>
        /// For fast property look-ups we will compile the necessary reflection info into
        /// a delegate that is cached for future look-ups.
        /// </summary>
        /// <remarks>
        /// We make this ConcurrentDictionary static so that it is built only once and not every time a single instance
        /// of the comparer is constructed.
        /// </remarks>
        private static readonly ConcurrentDictionary
            <List<string>, Comparison<T>> propertyAccessorCache;

        static ComparerFactory()
        {
            propertyAccessorCache = new ConcurrentDictionary
                <List<string>, Comparison<T>>(new StringListComparer());
        }

        private ComparerFactory()
        {
        }

        /// <summary>
        /// Gets a <see cref="ComparerChain{T}"/> that encapsulates comparing objects of type
        /// <typeparamref name="T"/> using the supplied <see cref="SortDescription"/>s.
        /// </summary>
        /// <param name="sortDescriptions">The sorting criteria.</param>
        /// <returns>
        /// A <see cref="ComparerChain{T}"/> that encapsulates comparing objects of type
        /// <typeparamref name="T"/> using the supplied <see cref="SortDescription"/>s.
        /// </returns>
        public static ComparerChain<T> CreateTypeComparer(IEnumerable<SortDescription>? sortDescriptions)
        {
            if (sortDescriptions is null)
                throw new ArgumentNullException(nameof(sortDescriptions));

            return new ComparerChain<T>(sortDescriptions.Select(ex => GetComparison(ex.PropertyName.Split('.').ToList(), ex.Direction == ListSortDirection.Ascending)).ToArray());
        }

        /// <summary>
        /// Gets the <see cref="Comparison{T}"/> capable of comparing <typeparamref name="T"/> instances
        /// by the specified property.
        /// </summary>
        /// <param name="propertyName">the property name combination on which the items are to be sorted by</param>
        /// <param name="ascending">Whether the result set represented by this comparer should be ordered
        /// ascending (<code>true</code>)or descending (<code>false</code>).</param>
        /// <returns>
        /// A <see cref="Comparison{T}"/> representing the comparer for objects of type <code>T</code>.
        /// </returns>
        private static Comparison<T> GetComparison(string propertyName, bool ascending)
        {
            if (propertyName is null)
                throw new ArgumentNullException(nameof(propertyName));

            return GetComparison(new List<string> { propertyName }, ascending);
        }

        /// <summary>
        /// Gets the <see cref="Comparison{T}"/> capable of comparing <typeparamref name="T"/> instances
        /// by the specified properties.
        /// </summary>
        /// <param name="propertyNames">the properties on which the items are to be sorted by</param>
        /// <param name="ascending">Whether the result set represented by this comparer should be ordered
        /// ascending (<code>true</code>)or descending (<code>false</code>).</param>
        /// <returns>
        /// A <see cref="Comparison{T}"/> representing the comparer for objects of type <code>T</code>.
        /// </returns>
        private static Comparison<T> GetComparison(List<string>? propertyNames, bool ascending)
        {
            if (propertyNames is null)
                throw new ArgumentNullException(nameof(propertyNames));

            Comparison<T> comparison;

            if (propertyAccessorCache.TryGetValue(propertyNames, out comparison!) == false)
            {
                comparison = CompileComparison(propertyNames, true);
                propertyAccessorCache[new(propertyNames)] = comparison;
            }

            // Descending sort involves changing the sign of the sort result,
            // because we always sort by ascending.
            return (ascending)
                ? comparison
                : (x, y) => -comparison(x, y);
        }

        /// <summary>
        /// Compiles the comparison expression for a property name combination.
        /// </summary>
        /// <param name="propertyNames">A property name combination.</param>
        /// <param name="ascending">Whether the result set represented by this comparer should be ordered ascending
        /// (<code>true</code>)or descending (<code>false</code>).</param>
        /// <returns>Applicable <see cref="Comparison{T}"/>.</returns>
        private static Comparison<T> CompileComparison(List<string> propertyNames, bool ascending)
        {
            return ConvertToExpression(propertyNames, ascending).Compile();
        }

        /// <summary>
        /// Converts a property name combination to a binary comparison expression.
        /// </summary>
        /// <param name="propertyNames">A property name combination.</param>
        /// <param name="ascending">Whether the result set represented by this comparer should be ordered
        /// ascending (<code>true</code>)or descending (<code>false</code>).</param>
        /// <returns>Appropriate <see cref="Comparison{T}"/>.</returns>
        /// <remarks>Supports nested properties.</remarks>
        private static Expression<Comparison<T>> ConvertToExpression(List<string>? propertyNames, bool ascending)
        {
            if (propertyNames is null)
                throw new ArgumentNullException(nameof(propertyNames));

            Type objectType = typeof(T);
            ParameterExpression param1 = Expression.Parameter(objectType, "x");
            ParameterExpression param2 = Expression.Parameter(objectType, "y");

            Expression? left = null;

            Expression leftValue = BuildMemberChain(propertyNames, 0, param1);
            Expression rightValue = BuildMemberChain(propertyNames, 0, param2);

            // Find the type of the property we are comparing
            Type type = leftValue.Type;
            if (leftValue.Type == typeof(string))
            {
                left = Expression.Call(StringCompareMethod, leftValue, rightValue);
            }
            else
            {
                // If the value is Nullable<> then we want the underlying type for the comparison
                Type? nullableType = Nullable.GetUnderlyingType(type);
                if (!(nullableType is null))
                {
                    type = nullableType;

                    if (type.IsEnum)
                    {
                        type = Enum.GetUnderlyingType(type);
                    }
                }

                MethodInfo? compareToMethod = null;

                // If the type implements IComparable<T> then we can call CompareTo with our test value
                Type comparable1Type = typeof(IComparable<>).MakeGenericType(new[] { type });
                if (comparable1Type.IsAssignableFrom(type))
                {
                    compareToMethod = comparable1Type.GetMethod("CompareTo");
                }
                else
                {
                    // Otherwise we will try to use the (weakly typed) IComparable. We can take the first matching
                    // method with a single parameter so we ignore whether CompareTo(object) was explicitly implemented
                    // or inherited (example: DateTime implements IComparable, IComparable<DateTime>, where
                    // CompareTo(object) is explicitly implemented and CompareTo(DateTime) is derived from the
                    // generic interface).
                    if (typeof(IComparable).IsAssignableFrom(type))
                    {
                        compareToMethod = ComparableCompareMethod;
                    }
                    else if (type.IsValueType)
                    {
                        left = Expression.Constant(0, typeof(int));
                    }
                    else
                    {
                        left = Expression.Call(
                            ObjectCompareMethod,
                            Expression.Convert(leftValue, typeof(object)),
                            Expression.Convert(rightValue, typeof(object)));
                    }
                }

                if (!(compareToMethod is null))
                {
                    if (nullableType is not null)
                    {
                        left = Expression.Call(
                            typeof(Nullable),
                            "Compare",
                            new Type[] { nullableType },
                            leftValue,
                            rightValue);
                    }
                    else if (type.IsValueType)
                    {
                        left = Expression.Call(
                            leftValue,
                            compareToMethod,
                            compareToMethod == ComparableCompareMethod
                                ? Expression.Convert(rightValue, typeof(object))
                                : rightValue);
                    }
                    else
                    {
                        ParameterExpression xValue = Expression.Parameter(leftValue.Type, "xValue");
                        ParameterExpression yValue = Expression.Parameter(leftValue.Type, "yValue");

                        BinaryExpression xValueNotNull = Expression.NotEqual(xValue, Expression.Constant(null));
                        BinaryExpression yValueNotNull = Expression.NotEqual(yValue, Expression.Constant(null));

                        left = Expression.Invoke(
                            Expression.Lambda(
                                Expression.Condition(
                                    xValueNotNull,
                                    Expression.Condition(
                                        yValueNotNull,
                                        Expression.Call(
                                            xValue,
                                            compareToMethod,
                                            compareToMethod == ComparableCompareMethod
                                                ? Expression.Convert(yValue, typeof(object))
                                                : yValue),
                                        Expression.Constant(1)),
                                    Expression.Condition(
                                        Expression.NotEqual(yValue, Expression.Constant(null)),
                                        Expression.Constant(-1),
                                        Expression.Constant(0))),
                                xValue,
                                yValue),
                            leftValue,
                            rightValue);
                    }
                }
            }

            if (ascending == false)
                left = Expression.Negate(left ?? throw new InvalidOperationException());

            return Expression.Lambda<Comparison<T>>(left ?? throw new InvalidOperationException(), param1, param2);
        }
    }
}

#endif
