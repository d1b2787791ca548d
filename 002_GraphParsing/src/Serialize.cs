/*
 * Saves objects to binary files in the cache folder named by the CachePath setting, and loads them
 * back, using BinaryFormatter. CreateCache writes a file and ReadFromCache reads one. A missing
 * file shows a message box and yields null. Reading goes through CacheBinder, which refuses any
 * type outside a fixed list of assemblies.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Windows.Forms;

namespace Graph_Parsing
{
    class Serialize
    {
        /// <summary>
        /// Writes the file under the cache folder (the CachePath setting) and overwrites any
        /// existing file with the same name.
        /// </summary>
        public void CreateCache(string filename, object toWrite)
        {
            Stream stream = File.Open(path + filename, FileMode.Create);
            BinaryFormatter bformatter = new BinaryFormatter();

            try
            {
                bformatter.Serialize(stream, toWrite);
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Joined to file names by plain concatenation, so the setting must end with a path
        /// separator.
        /// </summary>
        string path = Properties.Settings.Default.CachePath;

        public object ReadFromCache(string filename)
        {
            //First deserialize to a temporary variable
            object temp = new object();
            FileStream fs;
            FileInfo fi = new FileInfo(path + filename);
            try
            {
                // Only FileNotFoundException is caught; any other open failure, and any
                // deserialization error, reaches the caller.
                fs = fi.Open(FileMode.Open);
            }
            catch(FileNotFoundException)
            {
                MessageBox.Show(filename + " - Arcs from this node have not been inserted in the database.");
                return null;
            }
            BinaryFormatter bformatter = new BinaryFormatter();
            bformatter.Binder = new CacheBinder();
            try
            {
                temp = bformatter.Deserialize(fs);
            }
            finally
            {
                fs.Close();
            }
            return temp;
        }

        private sealed class CacheBinder : SerializationBinder
        {
            private static readonly string[] allowedAssemblies = { "mscorlib", "System", "System.Core", "Graph_Parsing", "Graph_Gen" };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType returns null for a type it cannot resolve, and that is rejected
                // like a disallowed type.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Type not allowed in cache: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type, and generic types by their own assembly
                // and then by each type argument, recursively. Delegate types are refused even
                // from listed assemblies. Example: a Dictionary<int, Point> passes only when its
                // own assembly and those of int and Point are all listed.
                if (type.IsArray) return IsAllowed(type.GetElementType());
                if (typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder") return false;
                if (Array.IndexOf(allowedAssemblies, type.Assembly.GetName().Name) < 0) return false;
                if (type.IsGenericType)
                {
                    foreach (Type arg in type.GetGenericArguments())
                    {
                        if (!IsAllowed(arg)) return false;
                    }
                }
                return true;
            }
        }
    }
}
