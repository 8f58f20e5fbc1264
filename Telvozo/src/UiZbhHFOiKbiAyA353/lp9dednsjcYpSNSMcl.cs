using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace UiZbhHFOiKbiAyA353
{
  internal partial class lp9dednsjcYpSNSMcl
  {
    private static object _resourceNames = new string[0];

    private static object _resourceAssembly = null;
    private static bool _resourcesLoaded = false;

    // Which size d2GuvuZTlc1nqCLitk asks a block reader for: the whole length or one read.
    internal enum WV5dg8w2Ayv6rCqB82
    {
      Length,
      ReadSize
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string[] GetAllResourceNames(object assembly)
    {
      if ((Assembly)assembly == typeof(lp9dednsjcYpSNSMcl).Assembly)
      {
        if (!_resourcesLoaded) apum();
        List<string> names = new List<string>();
        names.AddRange(((Assembly)assembly).GetManifestResourceNames());
        names.AddRange(((Assembly)_resourceAssembly).GetManifestResourceNames());
        return names.ToArray();
      }
      else
      {
        return ((Assembly)assembly).GetManifestResourceNames();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Assembly OnResourceResolve(object sender, object args)
    {
      if (!_resourcesLoaded) apum();
      string name = ((ResolveEventArgs)args).Name;
      for (int k = 0; k < ((Array)_resourceNames).Length; k++)
      {
        if ((string)((object[])_resourceNames)[k] == name)
        {
          return (Assembly)_resourceAssembly;
        }
      }
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public lp9dednsjcYpSNSMcl()
    {
      AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
    }

    private static bool _initialized = false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Initialize()
    {
      if (!_initialized)
      {
        _initialized = true;
        new lp9dednsjcYpSNSMcl();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
    {
      return Type.GetTypeFromHandle(handle);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetManifestResourceStream(object assembly, object name)
    {
      return ((Assembly)assembly).GetManifestResourceStream((string)name);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetBaseStream(object reader)
    {
      return ((BinaryReader)reader).BaseStream;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetPosition(object stream, long pos)
    {
      ((Stream)stream).Position = pos;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long GetLength(object stream)
    {
      return ((Stream)stream).Length;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ReadBytes(object reader, int count)
    {
      return ((BinaryReader)reader).ReadBytes(count);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ReadResource(object data)
    {
      return lp9dednsjcYpSNSMcl.d2GuvuZTlc1nqCLitk.ReadBlock(data);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InvokeResourceLoader(object data)
    {
      return lp9dednsjcYpSNSMcl.d2GuvuZTlc1nqCLitk.InvokeLoader(data);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetManifestResourceNames(object assembly)
    {
      return ((Assembly)assembly).GetManifestResourceNames();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ReturnTrue()
    {
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ReturnFalse()
    {
      return false;
    }

    internal partial class d2GuvuZTlc1nqCLitk
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      private static unsafe uint ReadUInt32(void* bytes, uint size)
      {
        uint num = 0;
        if (BitConverter.IsLittleEndian)
        {
          num = *((uint*)bytes);
        }
        else
        {
          byte* ptr = (byte*)bytes;
          switch (size)
          {
          case 4:
            num = ptr[0];
            num |= (uint)ptr[1] << 8;
            num |= (uint)ptr[2] << 16;
            num |= (uint)ptr[3] << 24;
            break;
          case 3:
            num = ptr[0];
            num |= (uint)ptr[1] << 8;
            num |= (uint)ptr[2] << 16;
            break;
          case 2:
            num = ptr[0];
            num |= (uint)ptr[1] << 8;
            break;
          case 1:
            num = ptr[0];
            break;
          }
        }
        return num;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private static unsafe void WriteUInt32(uint value, void* bytes, uint size)
      {
        if (BitConverter.IsLittleEndian)
        {
          switch (size)
          {
          case 2:
          case 3:
          case 4:
            *((int*)bytes) = unchecked((int)value);
            break;
          case 1:
            *((byte*)bytes) = unchecked((byte)value);
            break;
          }
        }
        else
        {
          byte* ptr = (byte*)bytes;
          switch (size)
          {
          case 4:
            ptr[0] = unchecked((byte)value);
            ptr[1] = unchecked((byte)(value >> 8));
            ptr[2] = unchecked((byte)(value >> 16));
            ptr[3] = unchecked((byte)(value >> 24));
            break;
          case 3:
            ptr[0] = unchecked((byte)value);
            ptr[1] = unchecked((byte)(value >> 8));
            ptr[2] = unchecked((byte)(value >> 16));
            break;
          case 2:
            ptr[0] = unchecked((byte)value);
            ptr[1] = unchecked((byte)(value >> 8));
            break;
          case 1:
            ptr[0] = unchecked((byte)value);
            break;
          }
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private static unsafe bool BytesEqual(void* ptr1, void* ptr2, uint length)
      {
        bool bEqual = true;
        for (uint k = 0; bEqual && (k < length); ++k, bEqual = (((byte*)ptr1)[k - 1] == ((byte*)ptr2)[k - 1]))
        {
        }
        return bEqual;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private static unsafe bool EqualsAscii(void* ptr, object str)
      {
        byte[] bytes = (byte[])GetBytes(GetAsciiEncoding(), str);

        fixed (byte* ptrBytes = bytes)
        {
          return BytesEqual(ptr, (void*)ptrBytes, unchecked((uint)bytes.Length));
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private static unsafe void Fill(void* ptr, byte value, uint length)
      {
        for (uint k = 0; k < length; ++k)
        {
          ((byte*)ptr)[k] = value;
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private static unsafe void Copy(void* dest, void* src, uint length)
      {
        for (uint k = 0; k < length; ++k)
        {
          ((byte*)dest)[k] = ((byte*)src)[k];
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private static unsafe void CopyAscii(void* ptr, object str)
      {
        byte[] bytes = (byte[])GetBytes(GetAsciiEncoding(), str);
        fixed (byte* ptrBytes = bytes)
        {
          Copy(ptr, (void*)ptrBytes, unchecked((uint)bytes.Length));
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private static unsafe void CopyBlock(byte* dest, byte* src, uint length)
      {
        byte* end;
        if (BitConverter.IsLittleEndian)
        {
          if (length < 5)
          {
            *((uint*)dest) = *((uint*)src);
          }
          else
          {
            end = dest + length;
            while (dest < end)
            {
              *((uint*)dest) = *((uint*)src);
              dest = dest + 4;
              src = src + 4;
            }
          }
        }
        else
        {
          if ((length > 8) && ((src + length) < dest))
          {
            Copy(dest, src, length);
          }
          else
          {
            byte* ptr = dest + length;
            while ((dest < ptr))
            {
              *dest = *(src);
              dest = dest + 1;
              src = src + 1;
            }
          }
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private static uint GetLength(object reader)
      {
        return Execute(reader, 0, lp9dednsjcYpSNSMcl.WV5dg8w2Ayv6rCqB82.Length);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static uint GetReadSize(object reader, uint value)
      {
        return Execute(reader, value, lp9dednsjcYpSNSMcl.WV5dg8w2Ayv6rCqB82.ReadSize);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private static byte[] ReadFileBytes(object fileName)
      {
        byte[] fileBytes = null;
        FileStream strm = (FileStream)OpenFile(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
        try
        {
          fileBytes = new byte[GetStreamLength(strm)];
          ReadStream(strm, fileBytes, 0, fileBytes.Length);
        }
        finally
        {
          CloseStream(strm);
        }
        return fileBytes;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static byte[] DecodeFile(object fileName)
      {
        byte[] fileBytes = (byte[])LoadFile(fileName);
        return (byte[])DecodeBuffer(fileBytes);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static byte[] ReadFileBlock(object fileName)
      {
        byte[] fileBytes = (byte[])LoadFile(fileName);
        return (byte[])ReadBuffer(fileBytes);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static byte[] DecodeAll(object data)
      {
        return (byte[])DecodeRange(data, 0, ToUInt32(((Array)data).Length));
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static byte[] ReadBlock(object data)
      {
        return (byte[])ReadBlockAt(data, 0);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object InvokeLoader(object data)
      {
        Type type = typeof(Assembly);
        object method = GetString(211930);
        Type[] args = new Type[] { GetTypeFromHandle(typeof(byte[]).TypeHandle) };
        MethodInfo mi = type.GetMethod((string)method, args);
        object[] parameters = new object[] { data };
        return InvokeMethod(mi, null, parameters);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static byte[] Decode(object data, uint offset, uint desiredSize)
      {
        byte[] result = new byte[desiredSize + 36000];
        uint read = DecodeInto(data, offset, result, desiredSize);
        byte[] retBuffer = new byte[read];
        for (uint k = 0; k < read; ++k)
        {
          retBuffer[k] = result[k];
        }
        return retBuffer;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static byte[] ReadBlock(object data, uint offset)
      {
        uint howMuchToRead = QueryReadSize(data, offset);
        byte[] bufferRead = null;
        if (howMuchToRead != 0)
        {
          bufferRead = new byte[howMuchToRead];
          ReadInto(data, offset, bufferRead);
        }
        return bufferRead;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public d2GuvuZTlc1nqCLitk()
      {
        InitializeRuntime();
        apws(this);
      }

      internal static void apws(object instance)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object GetAsciiEncoding()
      {
        return Encoding.ASCII;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object GetBytes(object encoding, object s)
      {
        return ((Encoding)encoding).GetBytes((string)s);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object GetString(int token)
      {
        return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(token);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private static uint Execute(object r, uint v, lp9dednsjcYpSNSMcl.WV5dg8w2Ayv6rCqB82 type)
      {
        return apvi(r, v, type);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static uint QueryLength(object r)
      {
        return GetLength(r);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void InitializeArray(object array, RuntimeFieldHandle field)
      {
        RuntimeHelpers.InitializeArray((Array)array, field);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object OpenFile(object path, FileMode mode, FileAccess access, FileShare shares)
      {
        return File.Open((string)path, mode, access, shares);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static long GetStreamLength(object stream)
      {
        return ((Stream)stream).Length;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static int ReadStream(object stream, object array, int offset, int count)
      {
        return ((Stream)stream).Read((byte[])array, offset, count);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void CloseStream(object stream)
      {
        ((Stream)stream).Close();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object LoadFile(object fileName)
      {
        return ReadFileBytes(fileName);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object DecodeBuffer(object data)
      {
        return DecodeAll(data);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ReadBuffer(object data)
      {
        return ReadBlock(data);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static uint ToUInt32(int value)
      {
        return Convert.ToUInt32(value);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object DecodeRange(object data, uint offset, uint desiredSize)
      {
        return Decode(data, offset, desiredSize);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ReadBlockAt(object data, uint offset)
      {
        return ReadBlock(data, offset);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static RuntimeTypeHandle ResolveTypeHandle(int token)
      {
        return JIeEb4un8IMKPGyRAi.M3rVYw9C4dON5ByYfI.apse(token);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static Type GetTypeFromHandle(RuntimeTypeHandle rth)
      {
        return Type.GetTypeFromHandle(rth);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object InvokeMethod(object method, object obj, object parameters)
      {
        return ((MethodBase)method).Invoke(obj, (object[])parameters);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static uint DecodeInto(object data, uint offset, object array, uint desiredSize)
      {
        return apvl(data, offset, array, desiredSize);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static uint QueryReadSize(object data, uint offset)
      {
        return GetReadSize(data, offset);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static uint ReadInto(object data, uint offset, object buffer)
      {
        return apvm(data, offset, buffer);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void InitializeRuntime()
      {
        cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
      }
    }
  }
}
