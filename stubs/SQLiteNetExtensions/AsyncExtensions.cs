// Stands in for the SQLiteNetExtensions.Async package: the *WithChildren extensions of
// SQLiteAsyncConnection that 003's SQLiteDataProvider calls, doing the one-to-many work over
// sqlite-net (children found through the child property marked [ForeignKey(typeof(Parent))]).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace SQLiteNetExtensionsAsync.Extensions
{
    /// <summary>
    /// Each call runs in one transaction on the connection's own thread. Only the first level of
    /// children is read or written.
    /// </summary>
    public static class AsyncExtensions
    {
        /// <summary>
        /// Reads the elements matching the filter (all when null), each with its children lists.
        /// </summary>
        public static Task<List<T>> GetAllWithChildrenAsync<T>(this SQLiteAsyncConnection connection, Expression<Func<T, bool>> filter = null) where T : new()
        {
            return Run(connection, c =>
            {
                var query = c.Table<T>();
                var elements = (filter == null ? query : query.Where(filter)).ToList();
                foreach (var element in elements)
                {
                    LoadChildren(c, element);
                }
                return elements;
            });
        }

        /// <summary>
        /// Null when no row has the key.
        /// </summary>
        public static Task<T> FindWithChildrenAsync<T>(this SQLiteAsyncConnection connection, object pk) where T : new()
        {
            return Run(connection, c =>
            {
                var element = c.Find<T>(pk);
                if (element != null)
                {
                    LoadChildren(c, element);
                }
                return element;
            });
        }

        public static Task InsertWithChildrenAsync(this SQLiteAsyncConnection connection, object element)
        {
            return Run(connection, c => InsertWithChildren(c, element, false));
        }

        public static Task InsertOrReplaceWithChildrenAsync(this SQLiteAsyncConnection connection, object element)
        {
            return Run(connection, c => InsertWithChildren(c, element, true));
        }

        /// <summary>
        /// Updates the element and points the children in its lists at it; children no longer
        /// listed get a null foreign key. New children are not inserted.
        /// </summary>
        public static Task UpdateWithChildrenAsync(this SQLiteAsyncConnection connection, object element)
        {
            return Run(connection, c =>
            {
                c.Update(element);
                UpdateRelations(c, element);
                return true;
            });
        }

        /// <summary>
        /// When recursive, the children held in the element's lists are deleted too (CascadeDelete).
        /// </summary>
        public static Task DeleteAsync(this SQLiteAsyncConnection connection, object element, bool recursive)
        {
            return Run(connection, c =>
            {
                Delete(c, element, recursive);
                return true;
            });
        }

        private static async Task<R> Run<R>(SQLiteAsyncConnection connection, Func<SQLiteConnection, R> work)
        {
            R result = default(R);
            await connection.RunInTransactionAsync(c => result = work(c));
            return result;
        }

        private class OneToMany
        {
            public PropertyInfo List;
            public Type ChildType;
            public PropertyInfo ForeignKey;
            public CascadeOperation Cascade;
        }

        private static IEnumerable<OneToMany> Relations(Type parentType)
        {
            foreach (var property in parentType.GetRuntimeProperties())
            {
                var attribute = property.GetCustomAttribute<OneToManyAttribute>(true);
                if (attribute == null)
                {
                    continue;
                }

                var childType = property.PropertyType.GetGenericArguments()[0];
                var foreignKey = childType.GetRuntimeProperties().FirstOrDefault(p =>
                    p.GetCustomAttribute<ForeignKeyAttribute>(true)?.ForeignType.IsAssignableFrom(parentType) == true);
                if (foreignKey == null)
                {
                    throw new InvalidOperationException($"{childType.Name} has no [ForeignKey(typeof({parentType.Name}))] property for {parentType.Name}.{property.Name}");
                }

                yield return new OneToMany { List = property, ChildType = childType, ForeignKey = foreignKey, Cascade = attribute.CascadeOperations };
            }
        }

        private static object PrimaryKey(SQLiteConnection c, object element)
        {
            return c.GetMapping(element.GetType()).PK.GetValue(element);
        }

        private static List<object> Children(OneToMany relation, object parent)
        {
            return (relation.List.GetValue(parent) as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
        }

        private static void LoadChildren(SQLiteConnection c, object parent)
        {
            var pk = PrimaryKey(c, parent);
            foreach (var relation in Relations(parent.GetType()))
            {
                var childMap = c.GetMapping(relation.ChildType);
                var foreignKey = childMap.FindColumnWithPropertyName(relation.ForeignKey.Name).Name;
                // Loaded children are always put in a new List of the child type, and there is no
                // recursive option: unlike the real library, grandchildren are never read,
                // whatever their cascade flags.
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(relation.ChildType));
                foreach (var child in c.Query(childMap, $"SELECT * FROM \"{childMap.TableName}\" WHERE \"{foreignKey}\" = ?", pk))
                {
                    list.Add(child);
                }
                relation.List.SetValue(parent, list);
            }
        }

        /// <summary>
        /// A row whose AutoIncrement key is still 0 is new: OR REPLACE would write it as row 0, so
        /// it gets a plain insert and its generated key.
        /// </summary>
        private static void Insert(SQLiteConnection c, object element, bool replace)
        {
            var map = c.GetMapping(element.GetType());
            if (replace && !(map.HasAutoIncPK && Convert.ToInt64(map.PK.GetValue(element)) == 0))
            {
                c.InsertOrReplace(element);
            }
            else
            {
                c.Insert(element);
            }
        }

        private static bool InsertWithChildren(SQLiteConnection c, object element, bool replace)
        {
            Insert(c, element, replace);
            var pk = PrimaryKey(c, element);
            foreach (var relation in Relations(element.GetType()).Where(r => r.Cascade.HasFlag(CascadeOperation.CascadeInsert)))
            {
                foreach (var child in Children(relation, element))
                {
                    relation.ForeignKey.SetValue(child, pk);
                    Insert(c, child, replace);
                }
            }
            UpdateRelations(c, element);
            return true;
        }

        private static void UpdateRelations(SQLiteConnection c, object element)
        {
            var pk = PrimaryKey(c, element);
            foreach (var relation in Relations(element.GetType()))
            {
                var childMap = c.GetMapping(relation.ChildType);
                var table = childMap.TableName;
                var foreignKey = childMap.FindColumnWithPropertyName(relation.ForeignKey.Name).Name;
                var keys = Children(relation, element).Select(child =>
                {
                    relation.ForeignKey.SetValue(child, pk);
                    return childMap.PK.GetValue(child);
                }).ToList();

                var args = new List<object> { pk };
                args.AddRange(keys);
                var inKeys = $"\"{childMap.PK.Name}\" IN ({string.Join(", ", keys.Select(k => "?"))})";
                c.Execute($"UPDATE \"{table}\" SET \"{foreignKey}\" = NULL WHERE \"{foreignKey}\" = ?" + (keys.Count > 0 ? " AND NOT " + inKeys : ""), args.ToArray());
                if (keys.Count > 0)
                {
                    c.Execute($"UPDATE \"{table}\" SET \"{foreignKey}\" = ? WHERE " + inKeys, args.ToArray());
                }
            }
        }

        private static void Delete(SQLiteConnection c, object element, bool recursive)
        {
            if (recursive)
            {
                foreach (var relation in Relations(element.GetType()).Where(r => r.Cascade.HasFlag(CascadeOperation.CascadeDelete)))
                {
                    foreach (var child in Children(relation, element))
                    {
                        Delete(c, child, true);
                    }
                }
            }
            c.Delete(element);
        }
    }
}
