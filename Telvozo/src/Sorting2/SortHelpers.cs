#if NET48

#nullable enable

using App.Hashing;
using Telvozo.MyFamilyTree;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;



namespace Sorting2
{
    /// <summary>
    /// Shared reflection and comparison helpers used by the dynamically constructed comparers.
    /// </summary>
    internal class SortHelpers
    {
        protected static readonly MethodInfo StringCompareMethod = ((Func<string, string, int>)CompareStrings).Method;
        protected static readonly MethodInfo ComparableCompareMethod = typeof(IComparable).GetMethod("CompareTo");
        protected static readonly MethodInfo ObjectCompareMethod = ((Func<object?, object?, int>)Compare).Method;

        /// <summary>
        /// Searches for public fields and properties of the given name in the given Type.
        /// </summary>
        /// <param name="type">The type of the instance.</param>
        /// <param name="name">The member name.</param>
        /// <returns>The readable property or the field of that name, or <see langword="null"/>.</returns>
        protected static MemberInfo? FindMember(Type type, object name)
        {
            // Property?
            PropertyInfo? property = type.GetProperty(
                (string?)name,
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

            if (property is not null)
            {
                object? methodInfo = property.GetGetMethod();

                if (methodInfo is not null)
                {
                    return property;
                }
            }

            // Fields?
            return type.GetField((string?)name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        /// <summary>
        /// Converts a List of <see cref="String"/> where each <see cref="String"/> element
        /// is a property name.
        /// </summary>
        /// <param name="propertyNames">A property name combination.</param>
        /// <param name="index">The current index.</param>
        /// <param name="instance">An expression yielding the property.</param>
        /// <returns>A convert expression for the property name combination.</returns>
        protected static Expression BuildMemberChain(List<string> propertyNames, int index, Expression instance)
        {
            string propertyName = propertyNames[index];
            MemberInfo? member = FindMember(instance.Type, propertyName);
            if (member is null)
            {
                throw new ArgumentException("Type " + propertyNames[index] + " must have the specified public property.");
            }

            Expression newInstance = Expression.MakeMemberAccess(instance, member);
            Type newType = newInstance.Type;

            if (index == propertyNames.Count - 1)
            {
                if (newType.IsEnum)
                {
                    return Expression.Convert(newInstance, Enum.GetUnderlyingType(newInstance.Type));
                }

                return newInstance;
            }
            else
            {
                if (newType.IsValueType)
                {
                    if (newType.IsGenericType && newType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        ParameterExpression value = Expression.Parameter(newType, propertyName);
                        Expression expression = BuildMemberChain(
                            propertyNames,
                            index + 1,
                            Expression.Property(value, "Value"));
                        Type expressionType = expression.Type;
                        if (expressionType.IsValueType && (Nullable.GetUnderlyingType(expressionType) is null))
                        {
                            expressionType = typeof(Nullable<>).MakeGenericType(expressionType);
                            expression = Expression.Convert(expression, expressionType);
                        }

                        return Expression.Invoke(
                            Expression.Lambda(
                                Expression.Condition(
                                    Expression.Property(value, "HasValue"),
                                    expression,
                                    Expression.Constant(null, expressionType)),
                                value),
                            newInstance);
                    }

                    return BuildMemberChain(propertyNames, index + 1, newInstance);
                }
                else
                {
                    ParameterExpression value = Expression.Parameter(newType, propertyName);
                    Expression expression = BuildMemberChain(propertyNames, index + 1, value);
                    Type expressionType = expression.Type;
                    if (expressionType.IsValueType && (Nullable.GetUnderlyingType(expressionType) is null))
                    {
                        expressionType = typeof(Nullable<>).MakeGenericType(expressionType);
                        expression = Expression.Convert(expression, expressionType);
                    }

                    return Expression.Invoke(
                        Expression.Lambda(
                            Expression.Condition(
                                Expression.Equal(value, Expression.Constant(null)),
                                Expression.Constant(null, expressionType),
                                expression),
                            value),
                        newInstance);
                }
            }
        }

        public static int Compare(object? o1, object? o2)
        {
            if (o1 is null)
                return o2 is null ? 0 : -1;

            if (o2 is null)
                return 1;

            if (o1 is string x && o2 is string y)
                return string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);

            if (o1 is IComparable comparable)
                return comparable.CompareTo(o2);

            return 0;
        }

        public static int CompareStrings(string x, string y)
        {
            return StringComparers.Sorting.Compare(x, y);
        }

        /// <summary>
        /// A comparer between lists of strings representing property name paths.
        /// </summary>
        protected class StringListComparer : IEqualityComparer<List<string>>
        {
            public bool Equals(List<string>? a, List<string>? b)
            {
                if (a is null || b is null || a.Count != b.Count)
                    return false;

                for (int i = 0; i < a.Count; i++)
                {
                    if (StringComparer.Ordinal.Equals(a[i], b[i]) == false)
                        return false;
                }

                return true;
            }

            public int GetHashCode(List<string> a)
            {
                int hash = Fnv1aHasher.Offset;
                foreach (string s in a)
                {
                    Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(s));
                }

                return hash;
            }
        }
    }
}

#endif
