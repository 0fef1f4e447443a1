using System;
using System.IO;
using System.Runtime.Serialization.Json;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// Reading and writing the JSON files the program exchanges with its companion applications.
    /// </summary>
    public static partial class GeneralPurposeOperator
    {
        /// <summary>
        /// Reads the JSON file into a T (a data contract), after copying it into the folder given (a copy
        /// failing does not stop the read); false when the file is missing or is no T.
        /// </summary>
        public static bool ReadJsonWithCopy<T>(string filePath, string copyFolder, out T data)
        {
            data = default;
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                CrossModelHandler.TraceLog($"No file {filePath}");
                return false;
            }

            try
            {
                if (!string.IsNullOrEmpty(copyFolder))
                {
                    var copyPath = Path.Combine(copyFolder, Path.GetFileName(filePath));
                    if (!string.Equals(Path.GetFullPath(copyPath), Path.GetFullPath(filePath), StringComparison.OrdinalIgnoreCase))
                    {
                        Directory.CreateDirectory(copyFolder);
                        File.Copy(filePath, copyPath, true);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                CrossModelHandler.TraceLog($"Copy of {filePath} failed: {ex.Message}");
            }

            try
            {
                using (var stream = File.OpenRead(filePath))
                {
                    data = (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
                }

                return data != null;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is System.Runtime.Serialization.SerializationException || ex is InvalidCastException)
            {
                CrossModelHandler.TraceLog($"Read of {filePath} failed: {ex.Message}");
                data = default;
                return false;
            }
        }

        /// <summary>
        /// Writes the data (a data contract) as JSON to the file, its folder made as needed; false when it cannot be written.
        /// </summary>
        public static bool WriteJson<T>(string filePath, T data)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
                using (var stream = File.Create(filePath))
                {
                    new DataContractJsonSerializer(typeof(T)).WriteObject(stream, data);
                }

                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is System.Runtime.Serialization.SerializationException)
            {
                CrossModelHandler.TraceLog($"Write of {filePath} failed: {ex.Message}");
                return false;
            }
        }
    }
}
