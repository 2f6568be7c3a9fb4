/*
 * Persists objects to files as XML and reads them back with XmlSerializer. The writers delete any
 * existing file, create a fresh one, serialize the object's runtime type into it and pass on any
 * failure. The readers deserialize a given type and turn every failure, including a missing file,
 * into a null result. The overloads taking extraTypes let the serializer handle objects held in
 * untyped members such as ArrayList, and reading such a file back needs the same extra types.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace net.ralvarix.StirlingWeather.Library
{
    public static class Cache
    {
        public static void CacheObject(string FileName, object o)
        {
            Stream fs = null;

            try
            {
                if (File.Exists(FileName))
                    File.Delete(FileName);

                fs = File.Create(FileName);

                // The serializer is built from the runtime type of o, so a null o throws here,
                // after the file above has already been created empty.
                XmlSerializer xs = new XmlSerializer(o.GetType());

                xs.Serialize(fs, o);
            }
            catch (Exception ex)
            {
                // Cache is broken
                throw ex;
            }
            finally
            {
                // The stream is closed even when serialization fails, so a partly written file
                // stays on disk.
                if (fs != null)
                    fs.Close();
            }
            
        }

        public static void CacheObject(string FileName, object o, Type[] extraTypes)
        {
            Stream fs = null;

            try
            {
                if (File.Exists(FileName))
                    File.Delete(FileName);

                fs = File.Create(FileName);

                XmlSerializer xs = new XmlSerializer(o.GetType(), extraTypes);

                xs.Serialize(fs, o);
            }
            catch (Exception ex)
            {
                // Cache is broken
                throw ex;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        public static object LoadObject(string FileName, Type type)
        {
            object result;
            Stream fs = null;

            try
            {
                // A missing, locked or malformed file throws somewhere in this block, and the
                // catch below turns it into a null result.
                fs = File.OpenRead(FileName);

                XmlSerializer xs = new XmlSerializer(type);

                result = xs.Deserialize(fs);
            }
            catch
            {
                result = null;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return result;
        }

        public static object LoadObject(string FileName, Type type, Type[] extraTypes)
        {
            object result;
            Stream fs = null;

            try
            {
                fs = File.OpenRead(FileName);

                // Must be given the same extra types the file was written with, or the untyped
                // elements cannot be rebuilt and the result is null.
                XmlSerializer xs = new XmlSerializer(type, extraTypes);

                result = xs.Deserialize(fs);
            }
            catch (Exception)
            {
                result = null;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return result;
        }
    }
}
