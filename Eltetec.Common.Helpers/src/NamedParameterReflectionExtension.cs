/*
 * Calls a method through reflection with arguments given by parameter name. MapParameters builds a
 * positional argument array from the method's parameter list, and InvokeWithNamedParameters passes
 * that array to MethodBase.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Eltetec.Common.Helpers
{
    public static class NamedParameterReflectionExtension
    {
        public static object InvokeWithNamedParameters(this MethodBase self, object obj, IDictionary<string, object> namedParameters)
        {
            object[] args = MapParameters(self, namedParameters);

            return self.Invoke(obj, args);
        }

        public static object[] MapParameters(MethodBase method, IDictionary<string, object> namedParameters)
        {
            var paramInfos = method.GetParameters();
            string[] paramOrder = paramInfos.Select(p => p.Name).ToArray();

            object[] parameters = new object[paramOrder.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                // Every slot starts as Type.Missing, the reflection marker for an omitted
                // argument, so parameters absent from the dictionary stay unspecified.
                parameters[i] = Type.Missing;
            }

            if (namedParameters != null)
            {
                foreach (var item in namedParameters)
                {
                    // Names must match exactly, including case, and unknown names are ignored. For
                    // M(a, b) and {b: 5, c: 1} the array is [Missing, 5].
                    var paramPosition = Array.IndexOf(paramOrder, item.Key);
                    if (paramPosition != -1)
                    {
                        parameters[paramPosition] = item.Value;
                    }
                }
            }

            return parameters;
        }
    }
}
