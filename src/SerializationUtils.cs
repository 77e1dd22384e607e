/*
 * Byte-level helpers for saved data: an MD5 hex digest, gzip compression and decompression of byte
 * arrays, and conversion of a SavedGame to and from bytes through one shared CQ2Serializer. It
 * also defines serialization surrogates for Vector3 and for spell and trigger database entries,
 * plus a buffered stream-copy extension.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.IO;

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


public static class SerializationUtils
{
    /// <summary>
    /// Shared by Serialize and Deserialize across all calls.
    /// </summary>
    static CQ2Serializer serializer = new CQ2Serializer();

    public static string MD5(byte[] bytes)
    {
        using (var md5 = new MD5CryptoServiceProvider())
        {
            var hash = md5.ComputeHash(bytes);
            var sb = new StringBuilder();
            for (int i = 0; i < hash.Length; ++i)
            {
                // Two lowercase hex digits per byte, so the 16-byte hash becomes a 32-character
                // string.
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }

    public static byte[] GZipCompress(byte[] bytes)
    {
        using (var inputStream = new MemoryStream(bytes))
        using (var outputStream = new MemoryStream())
        {
            // The gzip stream is disposed before ToArray so its final block and footer are written
            // to outputStream first.
            using (var gzipStream = new GZipStream(outputStream, CompressionMode.Compress))
            {
                inputStream.CopyTo(gzipStream);
            }

            return outputStream.ToArray();
        }
    }

    public static byte[] GZipDecompress(byte[] bytes)
    {
        using (var inputStream = new MemoryStream(bytes))
        using (var outputStream = new MemoryStream())
        {
            using (var gzipStream = new GZipStream(inputStream, CompressionMode.Decompress))
            {
                gzipStream.CopyTo(outputStream);
            }
            return outputStream.ToArray();
        }
    }

    public static byte[] Serialize(SavedGame savedGame)
    {
        using(var stream = new MemoryStream())
        {
            serializer.Serialize(stream, savedGame);
            // ToArray copies the whole stream regardless of the current position.
            return stream.ToArray();
        }
    }

    public static T Deserialize<T>(byte[] bytes)
    {
        using(var stream = new MemoryStream(bytes))
        {
            return serializer.Deserialize<T>(stream);
        }
    }
}

public class Vector3SerializationSurrogate : ISerializationSurrogate
{
    public void GetObjectData(System.Object obj,
                              SerializationInfo info, StreamingContext context)
    {
        Vector3 v3 = (Vector3)obj;
        info.AddValue("x", v3.x);
        info.AddValue("y", v3.y);
        info.AddValue("z", v3.z);
    }

    public System.Object SetObjectData(System.Object obj,
                                       SerializationInfo info, StreamingContext context,
                                       ISurrogateSelector selector)
    {
        // Vector3 is a struct, so this edits an unboxed copy; the returned object carries the
        // values, not the obj argument.
        Vector3 v3 = (Vector3)obj;
        v3.x = (float)info.GetValue("x", typeof(float));
        v3.y = (float)info.GetValue("y", typeof(float));
        v3.z = (float)info.GetValue("z", typeof(float));
        obj  = v3;
        return obj;
    }
}

public class SpellDataEntrySerializationSurrogate : BaseSerializationSurrogate<SpellDatabase, CatQuest.Data.SpellData>
{
    protected override SpellDatabase Instance { get { return SpellDatabase.Instance; } }
}

public class TriggerIDSerializationSurrogate : BaseSerializationSurrogate<TriggerDatabase, CatQuest.Data.TriggerID>
{
    protected override TriggerDatabase Instance { get { return TriggerDatabase.Instance; } }
}

public static class StreamExtensions
{
    /// <summary>
    /// Copies in 16 KiB chunks until Read returns 0; 40,000 bytes take reads of 16384, 16384 and
    /// 7232 bytes.
    /// </summary>
    public static void CopyTo(this Stream input, Stream output) {
        byte[] buffer = new byte[16*1024]; // Fairly arbitrary size
        int bytesRead;
        while ((bytesRead = input.Read (buffer, 0, buffer.Length)) > 0)
        {
            output.Write (buffer, 0, bytesRead);
        }
    }
}
