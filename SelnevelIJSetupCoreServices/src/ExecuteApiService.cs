using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.IServices;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Defines the <see cref="ExecuteApiService" />
    /// </summary>
    public class ExecuteApiService : ServiceBase, IExecuteApiService
    {
        /// <summary>
        /// Defines the apiHandler.
        /// </summary>
        private readonly IApiHandler apiHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteApiService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">The dllWrapperList<see cref="IEnumerable{object}"/></param>
        public ExecuteApiService([NotNull] IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // The handler is built from the same wrapper list, so it can reach only the wrappers
            // given to this service.
            this.apiHandler = LoggerFactory.CreateAutoLogger(new ApiHandler(dllWrapperList));
        }

        /// <summary>
        /// The ExecuteAPI
        /// </summary>
        /// <param name="typeName">The typeName<see cref="string"/></param>
        /// <param name="apiName">The apiName<see cref="string"/></param>
        /// <param name="paramStr">The paramStr<see cref="string"/></param>
        /// <param name="genericTypeStr">The genericTypeStr<see cref="string"/></param>
        /// <returns>The <see cref="IReadOnlyDictionary{string, object}"/></returns>
        public IReadOnlyDictionary<string, object> ExecuteAPI(string typeName, string apiName, string paramStr, string genericTypeStr)
        {
            Type genericType = null;
            if (!string.IsNullOrEmpty(genericTypeStr))
            {
                // Three common types are matched by short name, because Type.GetType needs a
                // namespace-qualified name (e.g. "System.String") and would return null for
                // "String".
                if (genericTypeStr == typeof(string).Name)
                {
                    genericType = typeof(string);
                }
                else if (genericTypeStr == typeof(uint).Name)
                {
                    genericType = typeof(uint);
                }
                else if (genericTypeStr == typeof(long).Name)
                {
                    genericType = typeof(long);
                }
                else
                {
                    // Returns null for an unknown name, and the call then falls back to the
                    // non-generic path instead of failing.
                    genericType = Type.GetType(genericTypeStr);
                }
            }

            if (genericType == null)
            {
                return this.ExecuteAPI(typeName, apiName, paramStr);
            }

            // Get MethodInfo.
            var argTypes = new[] { typeof(string), typeof(string), typeof(string) };
            // Looks up, via reflection, the private generic ExecuteAPI<T> overload that takes
            // three strings, then closes it over genericType.
            var methodInfo = this.GetGenericApiMethodInfo(argTypes, genericType);

            // Return Method.
            return methodInfo?.Invoke(this, new object[] { typeName, apiName, paramStr }) as IReadOnlyDictionary<string, object>;
        }

        /// <summary>
        /// The ExecuteAPI
        /// </summary>
        /// <param name="request">The request<see cref="IReadOnlyDictionary{string, object}"/></param>
        /// <returns>The <see cref="IReadOnlyDictionary{string, object}"/></returns>
        public IReadOnlyDictionary<string, object> ExecuteAPI(IReadOnlyDictionary<string, object> request)
        {
            // Invalid requests return null, not an empty dictionary; callers must check for null.
            if (!ApiHandler.AnalyzeRequest(request, out var typeName, out var apiName, out var paramArray, out var genericType))
            {
                CrossModelHandler.TraceLog("Request is Invalid");
                return null;
            }

            if (genericType == null)
            {
                return this.ExecuteAPI(typeName, apiName, paramArray);
            }

            // Get MethodInfo.
            var argTypes = new[] { typeof(string), typeof(string), typeof(object[]) };
            // Same lookup as above, but it picks the overload whose third parameter is object[].
            var methodInfo = this.GetGenericApiMethodInfo(argTypes, genericType);

            // Return Method.
            return methodInfo?.Invoke(this, new object[] { typeName, apiName, paramArray }) as IReadOnlyDictionary<string, object>;
        }

        /// <summary>
        /// The GetGenericApiMethodInfo
        /// </summary>
        /// <param name="argTypes">The argTypes<see cref="Type[]"/></param>
        /// <param name="genericType">The genericType<see cref="Type"/></param>
        /// <returns>The <see cref="MethodInfo"/></returns>
        private MethodInfo GetGenericApiMethodInfo(Type[] argTypes, Type genericType)
        {
            if (genericType == null)
            {
                throw new ArgumentNullException(nameof(genericType));
            }

            // The overload is chosen by argTypes, since all ExecuteAPI overloads share one name.
            return ApiHandler.GetApiMethodInfo(this.GetType(), nameof(this.ExecuteAPI), argTypes, genericType);
        }

        /// <summary>
        /// The ExecuteAPI
        /// </summary>
        /// <param name="typeName">The typeName<see cref="string"/></param>
        /// <param name="apiName">The apiName<see cref="string"/></param>
        /// <param name="paramStr">The paramStr<see cref="string"/></param>
        /// <returns>The <see cref="IReadOnlyDictionary{string, object}"/></returns>
        private IReadOnlyDictionary<string, object> ExecuteAPI(string typeName, string apiName, string paramStr)
        {
            // Parses the string into an argument array for the named API; that array is then
            // passed through the object[] overload.
            var paramArray = ApiHandler.ConvertParamStrToObject(apiName, paramStr);
            return this.ExecuteAPI(typeName, apiName, paramArray);
        }

        /// <summary>
        /// The ExecuteAPI
        /// </summary>
        /// <typeparam name="T"><see cref="Type"/></typeparam>
        /// <param name="typeName">The typeName<see cref="string"/></param>
        /// <param name="apiName">The apiName<see cref="string"/></param>
        /// <param name="paramStr">The paramStr<see cref="string"/></param>
        /// <returns>The <see cref="IReadOnlyDictionary{string, object}"/></returns>
        private IReadOnlyDictionary<string, object> ExecuteAPI<T>(string typeName, string apiName, string paramStr)
        {
            // The generic type is passed to the parser, so values can be converted to T.
            var paramArray = ApiHandler.ConvertParamStrToObject(apiName, paramStr, typeof(T));
            return this.ExecuteAPI<T>(typeName, apiName, paramArray);
        }

        /// <summary>
        /// The ExecuteAPI
        /// </summary>
        /// <param name="typeName">The typeName<see cref="string"/></param>
        /// <param name="apiName">The apiName<see cref="string"/></param>
        /// <param name="paramArray">The paramArray<see cref="object"/></param>
        /// <returns>The <see cref="IReadOnlyDictionary{string, object}"/></returns>
        private IReadOnlyDictionary<string, object> ExecuteAPI(string typeName, string apiName, object[] paramArray)
        {
            // paramArray is passed by ref so values the native call writes back reach the result
            // dictionary along with the return value.
            var result = this.apiHandler.ExecuteAPI<object>(typeName, apiName, ref paramArray);
            return ApiHandler.CreateResultDictionary(result, paramArray);
        }

        /// <summary>
        /// The ExecuteAPI
        /// </summary>
        /// <typeparam name="T"><see cref="Type"/></typeparam>
        /// <param name="typeName">The typeName<see cref="string"/></param>
        /// <param name="apiName">The apiName<see cref="string"/></param>
        /// <param name="paramArray">The paramArray<see cref="object"/></param>
        /// <returns>The <see cref="IReadOnlyDictionary{string, object}"/></returns>
        private IReadOnlyDictionary<string, object> ExecuteAPI<T>(string typeName, string apiName, object[] paramArray)
        {
            var result = this.apiHandler.ExecuteAPI<object, T>(typeName, apiName, ref paramArray);
            return ApiHandler.CreateResultDictionary(result, paramArray);
        }
    }
}
