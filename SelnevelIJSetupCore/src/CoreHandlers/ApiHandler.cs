using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    /// <summary>
    /// Runs wrapper APIs by reflection on the wrappers it is given, and builds and reads the dictionaries and
    /// parameter strings that carry such calls to the setup helper process and back.
    /// </summary>
    public class ApiHandler : MarshalByRefObject, IApiHandler
    {
        private readonly List<object> wrapperList;

        public ApiHandler(IEnumerable<object> wrapperList)
        {
            this.wrapperList = wrapperList?.Where(w => w != null).ToList() ?? new List<object>();
        }

        public T ExecuteAPI<T>(string typeName, string apiName, ref object[] args)
        {
            return Execute<T>(typeName, apiName, null, null, ref args);
        }

        public T ExecuteAPI<T>(string typeName, string apiName, Type[] argTypes, ref object[] args)
        {
            return Execute<T>(typeName, apiName, argTypes, null, ref args);
        }

        public T1 ExecuteAPI<T1, T2>(string typeName, string apiName, ref object[] args)
        {
            return Execute<T1>(typeName, apiName, null, typeof(T2), ref args);
        }

        public T1 ExecuteAPI<T1, T2>(string typeName, string apiName, Type[] argTypes, ref object[] args)
        {
            return Execute<T1>(typeName, apiName, argTypes, typeof(T2), ref args);
        }

        /// <summary>
        /// The request to run an API in the helper process: keys CoreConstants.ProcessCommType (the wrapper
        /// interface's name), ProcessCommApi, ProcessCommParams (the arguments) and ProcessCommGenericType (the
        /// assembly-qualified name of the type closing a generic API, or null).
        /// </summary>
        public static Dictionary<string, object> CreateRequestDictionary(string typeName, string apiName, object[] args, Type genericType)
        {
            return new Dictionary<string, object>
            {
                { CoreConstants.ProcessCommType, typeName },
                { CoreConstants.ProcessCommApi, apiName },
                { CoreConstants.ProcessCommParams, args },
                { CoreConstants.ProcessCommGenericType, genericType?.AssemblyQualifiedName },
            };
        }

        /// <summary>
        /// Reads a request made by <see cref="CreateRequestDictionary"/>; false when it names no API or an unknown
        /// generic type.
        /// </summary>
        public static bool AnalyzeRequest(IReadOnlyDictionary<string, object> request, out string typeName, out string apiName, out object[] paramArray, out Type genericType)
        {
            typeName = null;
            apiName = null;
            paramArray = null;
            genericType = null;
            if (request == null)
            {
                return false;
            }

            typeName = Value(request, CoreConstants.ProcessCommType) as string;
            apiName = Value(request, CoreConstants.ProcessCommApi) as string;
            paramArray = Value(request, CoreConstants.ProcessCommParams) as object[];
            var genericTypeName = Value(request, CoreConstants.ProcessCommGenericType) as string;
            if (!string.IsNullOrEmpty(genericTypeName))
            {
                genericType = Type.GetType(genericTypeName, false);
                if (genericType == null)
                {
                    return false;
                }
            }

            return !string.IsNullOrEmpty(apiName);
        }

        /// <summary>
        /// The reply to a request: the API's return value and its arguments after the call.
        /// </summary>
        public static IReadOnlyDictionary<string, object> CreateResultDictionary(object result, object[] paramArray)
        {
            return new Dictionary<string, object>
            {
                { CoreConstants.ProcessCommReturn, result },
                { CoreConstants.ProcessCommParams, paramArray },
            };
        }

        /// <summary>
        /// The method of the type (public or not) with the name, generic when genericType is given (and then
        /// closed over it), and with parameter types argTypes (by-ref parameters by their element type) when given.
        /// </summary>
        public static MethodInfo GetApiMethodInfo(Type type, string apiName, Type[] argTypes, Type genericType)
        {
            return FindMethod(type, apiName, argTypes, genericType, argTypes?.Length);
        }

        /// <summary>
        /// The arguments of a wrapper API from the parameter string made by GeneralPurposeOperator.JoinString:
        /// arguments split by the first of CoreConstants.ApiArgsDelimiters, the items of an array argument by the
        /// second. Each is converted to its parameter's type (genericType for a generic one). The API is one of
        /// those the setup helper serves (the interfaces of ISetupHelperWrapper).
        /// </summary>
        public static object[] ConvertParamStrToObject(string apiName, string paramStr)
        {
            return ConvertParamStrToObject(apiName, paramStr, null);
        }

        public static object[] ConvertParamStrToObject(string apiName, string paramStr, Type genericType)
        {
            var delimiters = CoreConstants.ApiArgsDelimiters.ToArray();
            var values = string.IsNullOrEmpty(paramStr) ? new string[0] : paramStr.Split(new[] { delimiters[0] }, StringSplitOptions.None);
            var method = typeof(ISetupHelperWrapper).GetInterfaces()
                .Select(t => FindMethod(t, apiName, null, genericType, values.Length))
                .FirstOrDefault(m => m != null);
            if (method == null)
            {
                CrossModelHandler.TraceLog($"No wrapper API {apiName} with {values.Length} parameters");
                return null;
            }

            return method.GetParameters().Select((p, i) => ConvertParam(values[i], ElementType(p.ParameterType), delimiters[1])).ToArray();
        }

        private T Execute<T>(string typeName, string apiName, Type[] argTypes, Type genericType, ref object[] args)
        {
            var parameterCount = argTypes?.Length ?? args?.Length ?? 0;
            foreach (var wrapper in wrapperList)
            {
                var types = wrapper.GetType().GetInterfaces().Where(i => typeName == null || i.Name == typeName);
                var method = types.Select(i => FindMethod(i, apiName, argTypes, genericType, parameterCount)).FirstOrDefault(m => m != null);
                if (method == null)
                {
                    continue;
                }

                try
                {
                    var result = LoggerFactory.ImplementationOf(method, wrapper).Invoke(wrapper, args);
                    return result is T value ? value : default(T);
                }
                catch (TargetInvocationException ex)
                {
                    CrossModelHandler.TraceLog($"{typeName}.{apiName}: {ex.InnerException?.Message}");
                    return default(T);
                }
            }

            CrossModelHandler.TraceLog($"No wrapper for {typeName}.{apiName}");
            return default(T);
        }

        private static MethodInfo FindMethod(Type type, string apiName, Type[] argTypes, Type genericType, int? parameterCount)
        {
            var flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var candidate in type?.GetMethods(flags).Where(m => m.Name == apiName) ?? Enumerable.Empty<MethodInfo>())
            {
                if (candidate.IsGenericMethodDefinition != (genericType != null)
                    || (parameterCount.HasValue && candidate.GetParameters().Length != parameterCount.Value))
                {
                    continue;
                }

                MethodInfo method;
                try
                {
                    method = genericType == null ? candidate : candidate.MakeGenericMethod(genericType);
                }
                catch (ArgumentException)
                {
                    // The type does not meet the generic API's constraints.
                    continue;
                }

                if (argTypes == null || method.GetParameters().Select(p => ElementType(p.ParameterType)).SequenceEqual(argTypes))
                {
                    return method;
                }
            }

            return null;
        }

        private static Type ElementType(Type type) => type.IsByRef ? type.GetElementType() : type;

        private static object ConvertParam(string value, Type type, string itemDelimiter)
        {
            if (type == typeof(string) || type == typeof(object))
            {
                return value;
            }

            if (type.IsArray)
            {
                var items = value.Length == 0 ? new string[0] : value.Split(new[] { itemDelimiter }, StringSplitOptions.None);
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (var i = 0; i < items.Length; i++)
                {
                    array.SetValue(ConvertParam(items[i], type.GetElementType(), itemDelimiter), i);
                }

                return array;
            }

            if (value.Length == 0)
            {
                return null;
            }

            return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static object Value(IReadOnlyDictionary<string, object> dictionary, string key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : null;
        }
    }
}
