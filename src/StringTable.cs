/*
 * Maps integer ids to strings stored encoded in an embedded resource stream, caching each decoded
 * result. The static constructor inspects the frame that triggered type initialisation, records
 * caller flags and folds a value into keySeed. GetString returns a cached string or calls Decrypt.
 * Under the cache lock, Decrypt opens the resource once, reads a header and derives entryKey from
 * keySeed, AssemblyKeyDeriver and a mixing sequence. For each id it seeks to a position derived
 * from the id, then reads a mask, a flagged length and the payload. After leaving the lock it
 * unmasks, optionally decompresses and converts the bytes, then interns and caches the text. Once
 * the cache reaches a fixed size, the stream and per-load data are released.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
#nullable disable
internal static partial class StringTable
{
  /// <summary>
  /// Built up during the first resource load; Decrypt compares snapshots of it with fixed expected
  /// values to choose the decoding path and whether a formatted number replaces the text.
  /// </summary>
  private static int checkState;
  /// <summary>
  /// Holds decoded strings by id. It is also the lock guarding reader and key setup, and its count
  /// triggers release of the reader.
  /// </summary>
  private static ConcurrentDictionary<int, string> cache;
  /// <summary>
  /// Public key token of the executing assembly, or null when it has none; under the expected state
  /// it is XORed over decoded bytes.
  /// </summary>
  private static byte[] publicKeyToken;
  private static StringTable.ResourceReader reader;
  /// <summary>
  /// Set by the static constructor, consumed by the first resource load and then zeroed.
  /// </summary>
  private static int keySeed;
  /// <summary>
  /// Mask length read from the header, used when headerKey is null; -1 means each entry stores its
  /// own length.
  /// </summary>
  private static short entryKeyLength;
  /// <summary>
  /// Shared mask read from the header when its length is non-zero; every entry then uses it.
  /// </summary>
  private static byte[] headerKey;
  /// <summary>
  /// Key derived on first load and reused by later lookups while the reader stays open.
  /// </summary>
  private static int entryKey;
  /// <summary>
  /// Records whether the initialising caller was runtime-invoked, trusted or untrusted; Decrypt
  /// tests these bits.
  /// </summary>
  private static StringTable.CallerFlags callerFlags;

  [MethodImpl(MethodImplOptions.NoInlining)]
  static StringTable()
  {
    int seed = 403743605;
    int mask = 1174255783 + seed;
    StringTable.cache = new ConcurrentDictionary<int, string>();
    int skip = 2;
    StackTrace trace = new StackTrace(skip, false);
    skip -= 2;
    // Uses frame 0 of a trace skipping two frames, or frame 1 of a full trace when that frame is
    // absent.
    StackFrame frame = trace.GetFrame(skip);
    int frameIndex = skip;
    if (frame == null)
    {
      trace = new StackTrace();
      frameIndex = 1;
      frame = trace.GetFrame(frameIndex);
    }
    int value = -~-~~-(-~~(2093211991 - seed - mask)) ^ ~-(-~~-~-~(seed + -1690609008 ^ mask));
    MethodBase method = frame != null ? frame.GetMethod() : null;
    if (frame != null)
      value ^= -~~-~-(-~-~~((1397030761 ^ seed) - mask));
    Type declaringType = method != null ? method.DeclaringType : null;
    // A frame declared on RuntimeMethodHandle is flagged RuntimeInvoked.
    if (declaringType == typeof (RuntimeMethodHandle))
    {
      value ^= -1174254976 - seed + mask + skip;
      StringTable.callerFlags = StringTable.CallerFlags.RuntimeInvoked | StringTable.callerFlags;
    }
    else if (declaringType == null)
    {
      if (StringTable.IsTrustedCaller(trace, frameIndex))
      {
        StringTable.callerFlags |= StringTable.CallerFlags.Trusted;
        value ^= ~-(-~~-~-~((1176329536 ^ seed) - mask)) - skip;
      }
      else
      {
        value ^= ~-~-(-~~-~(-1174284592 - seed ^ mask));
        StringTable.callerFlags |= StringTable.CallerFlags.Untrusted;
      }
    }
    else
    {
      StringTable.callerFlags |= StringTable.CallerFlags.Trusted;
      value ^= -~~-(-~-~~-~(-1981767029 + seed + mask)) - skip;
    }
    // The value is added to keySeed rather than replacing it, so any prior value is kept.
    StringTable.keySeed = value + StringTable.keySeed;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static string GetString(int id)
  {
    string str;
    // A cache hit returns the stored string; otherwise Decrypt decodes it and, unless the entry
    // opts out, caches it.
    return StringTable.cache.TryGetValue(id, out str) ? str : StringTable.Decrypt(id, true);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static string Decrypt(int id, bool useCache)
  {
    int e = 1080122888;
    int o = -1839331703 - e;
    string result = null;
    byte[] data;
    byte[] entryMask;
    byte[] token;
    int snapshot;
    int expected;
    int check;
    int entryFlags;
    int length;
    bool retry = false;
    // The loop repeats only for redirect entries, which replace id and seek again; on a repeat the
    // cache is checked first in case the new id is already decoded.
    while (true)
    {
      if (retry && StringTable.cache.TryGetValue(id, out result))
        return result;
      retry = true;
      int key;
      // Seeks and reads share one stream position, so all reader use and key setup happen under
      // the cache lock, and decoding happens after leaving it.
      lock (StringTable.cache)
      {
        // On first use, or first use after a release, the embedded resource is opened and the
        // entry key is derived.
        if (StringTable.reader == null)
        {
          Assembly executingAssembly = Assembly.GetExecutingAssembly();
          StringTable.checkState = StringTable.checkState | e + 293788667 ^ o;
          // The resource name is assembled from 32-bit values, each split into two characters.
          StringBuilder stringBuilder = new StringBuilder();
          int part = -1302059374 - e - o;
          stringBuilder.Append((char) (part >> 16)).Append((char) part);
          part = e + 831990397 ^ o;
          stringBuilder.Append((char) (part >> 16)).Append((char) part);
          part = (-1905448565 ^ e) + o;
          stringBuilder.Append((char) part).Append((char) (part >> 16));
          part = -1302600056 - e ^ o;
          stringBuilder.Append((char) (part >> 16)).Append((char) part);
          part = (845584001 ^ e) - o;
          stringBuilder.Append((char) part).Append((char) (part >> 16));
          Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(stringBuilder.ToString());
          int skip = 2;
          StackTrace trace = new StackTrace(skip, false);
          StringTable.checkState ^= e + 1839338173 + o | skip;
          skip -= 2;
          StackFrame frame = trace.GetFrame(skip);
          int frameIndex = skip;
          if (frame == null)
          {
            trace = new StackTrace();
            frameIndex = 1;
            frame = trace.GetFrame(frameIndex);
          }
          MethodBase method = frame != null ? frame.GetMethod() : null;
          StringTable.checkState ^= skip + (-1839331831 - e ^ o);
          Type declaringType = method != null ? method.DeclaringType : null;
          if (frame == null)
            StringTable.checkState ^= 1839551018 + e + o;
          bool suspicious = declaringType == typeof (RuntimeMethodHandle);
          StringTable.checkState ^= (295565097 ^ e) - o;
          if (!suspicious)
          {
            suspicious = declaringType == null;
            if (suspicious)
            {
              if (StringTable.IsTrustedCaller(trace, frameIndex))
                suspicious = false;
              else
                StringTable.checkState ^= -1839116774 - e ^ o;
            }
          }
          if (suspicious == (trace != null))
            StringTable.checkState = 32 ^ StringTable.checkState;
          StringTable.checkState ^= 295396319 + e - o | 1 + skip;
          StringTable.reader = new StringTable.ResourceReader(manifestResourceStream);
          // The header starts with a 16-bit length. Zero means a fixed mask length (or -1)
          // follows; otherwise that many bytes form the shared mask.
          short headerLength = (short) (StringTable.reader.ReadInt16() ^ (short) ~-(-~~-~-~-~(-1839327841 - e ^ o)));
          if (headerLength == 0)
            StringTable.entryKeyLength = (short) (StringTable.reader.ReadInt16() ^ (short) (-~-~~-(-~~((e ^ 295553065) - o))));
          else
            StringTable.headerKey = StringTable.reader.ReadBytes(headerLength);
          StringTable.publicKeyToken = StringTable.GetPublicKeyToken(StringTable.GetAssemblyName(executingAssembly));
          key = StringTable.keySeed;
          // keySeed is cleared after use so the constructor's value feeds only this derivation.
          StringTable.keySeed = 0;
          long derived = AssemblyKeyDeriver.DeriveKey();
          key ^= (int) (uint) derived;
          key ^= e + -1439247198 + o;
          int step = (e ^ 295565054) - o;
          int start = key;
          int mixed = start;
          // Every value from XorSequence, seeded with the key, is mixed into a running value; that
          // value is reduced modulo a constant and added to the key as an offset.
          ITypedEnumerable<int> sequence = new Enumerators.XorSequence(-295389817 - e ^ o)
          {
            sub = start
          };
          IValueEnumerator<int> enumerator = sequence.GetEnumerator();
          try
          {
            while (enumerator.MoveNext())
            {
              int current = enumerator.GetCurrent();
              mixed ^= current - step;
              step -= mixed + 3 >> 8;
            }
          }
          finally
          {
            // Commit runs even if enumeration throws.
            if (enumerator != null)
              enumerator.Commit();
          }
          int product = ((e ^ 295559974) - o) * mixed % (e + 268076900 ^ o);
          int offset = (1049367003 ^ e) - o + product ^ (-160495367 + e ^ o);
          key ^= -294674759 - e + o + ~-(-~~-~-~(-295565246 ^ e | o));
          key ^= -~~-~-~-~-~(e + -462192242 + o);
          key = offset + key;
          StringTable.checkState = StringTable.checkState & (509741563 ^ e ^ o) ^ -295383029 - e + o;
          StringTable.entryKey = key;
          if (((int) StringTable.callerFlags & ~-~-(-~~-~-~((e ^ 295564901) - o))) == 0)
            StringTable.checkState = 1839375665 + e + o;
        }
        else
          key = StringTable.entryKey;
        if (StringTable.checkState == -1839287741 - e - o)
        {
          char[] chArray = new char[3];
          chArray[0] = (char) (295565009 ^ e ^ o);
          chArray[1] = '0';
          chArray[2] = (char) (-1839331615 - e - o);
          return new string(chArray);
        }
        // An entry's stream position is its id XORed with the key and constants.
        int position = id ^ (e ^ 904092103 ^ o) ^ key;
        position ^= 1501913327 + e - o;
        StringTable.reader.GetStream().Position = (long) position;
        if (StringTable.headerKey != null)
        {
          entryMask = StringTable.headerKey;
        }
        else
        {
          // When entryKeyLength is -1, each entry stores its own mask length, XORed with the
          // position.
          short maskLength = StringTable.entryKeyLength == -1 ? (short) (StringTable.reader.ReadInt16() ^ (-295502285 ^ e) + o ^ position) : StringTable.entryKeyLength;
          if (maskLength == 0)
          {
            entryMask = null;
          }
          else
          {
            entryMask = StringTable.reader.ReadBytes(maskLength);
            // Mask bytes are XORed with entryKey bytes cycling from low to high: index 0 uses bits
            // 0-7, index 1 uses bits 8-15, index 3 uses bits 24-31 and index 4 uses bits 0-7
            // again.
            for (int index = 0; index != entryMask.Length; ++index)
              entryMask[index] ^= (byte) (StringTable.entryKey >> ((index & 3) << 3));
          }
        }
        length = StringTable.reader.ReadInt32() ^ position ^ ~-(-~~-(-~-~~(-246797759 - e - o))) ^ key;
        // A sentinel length marks a redirect: the next 4 bytes, ordered 1, 3, 0, 2 from most to
        // least significant, XORed with a negated key-derived value, give the new id.
        if (length == 1839331701 + e + o)
        {
          byte[] redirect = StringTable.reader.ReadBytes(4);
          id = (-1284384063 ^ e) - o ^ key;
          id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
          continue;
        }
        snapshot = StringTable.checkState;
        expected = 293782015 + e ^ o;
        check = snapshot - 12;
        // The raw length word carries flag bits (ANSI, compressed, skip cache) that are masked off
        // to get the byte count.
        entryFlags = length;
        length &= -1570896248 - e - o;
        // ReadBytes returns fewer bytes if the stream ends, so the keystream loop uses
        // data.Length.
        data = StringTable.reader.ReadBytes(length);
        token = StringTable.publicKeyToken;
      }
      break;
    }
    bool isAnsi = (entryFlags & -1381893769 + e + o) != 0;
    bool isCompressed = (entryFlags & (e ^ 832435849) - o) != 0;
    bool skipCache = (entryFlags & (-1852093831 + e ^ o)) != 0;
    byte salt = entryMask[1];
    int count = data.Length;
    // The first previous value is (count + 11) XOR (7 + salt); a 4-byte entry with salt 0 starts
    // at 15 XOR 7 = 8.
    byte previous = (byte) (count + 11 ^ 7 + salt);
    uint generator = (entryMask[0] | (uint) entryMask[2] << 8) + ((uint) previous << 3);
    ushort bits = 0;
    // Each byte becomes ciphertext XOR salt XOR (previous ciphertext + 3) XOR one keystream byte.
    // The generator advances every second byte, and its high 16 bits supply two keystream bytes,
    // low byte first.
    for (int index = 0; index < count; ++index)
    {
      if ((index & 1) == 0)
      {
        generator = generator * (uint) (-295175804 - e + o) + (uint) (e + 297920828 - o);
        bits = (ushort) (generator >> 16);
      }
      byte low = (byte) bits;
      bits >>= 8;
      byte cipher = data[index];
      data[index] = (byte) (salt ^ cipher ^ previous + 3 ^ low);
      previous = cipher;
    }
    // With a token present and the state snapshot equal to expected, each byte is XORed with token
    // byte index % 8 rotated left by 3.
    if ((token != null) != (snapshot != expected))
    {
      for (int index = 0; index < length; ++index)
      {
        byte tokenByte = token[7 & index];
        // Rotating 0x81 left by 3 gives 0x08 | 0x04 = 0x0C.
        tokenByte = (byte) (tokenByte << 3 | tokenByte >> 5);
        data[index] = (byte) (data[index] ^ tokenByte);
      }
    }
    int textLength;
    byte[] text;
    if (!isCompressed)
    {
      textLength = length;
      text = data;
    }
    else
    {
      // Compressed entries begin with the output length, its bytes ordered 1, 0, 3, 2 from most to
      // least significant; the compressed data starts at offset 4.
      textLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
      text = new byte[textLength];
      StringTable.Decompress(data, 4, text);
    }
    // ANSI entries widen each byte to one char; all others are read as UTF-16 little-endian.
    if (isAnsi && check == expected - 12)
    {
      char[] chArray = new char[textLength];
      for (int index = 0; index < textLength; ++index)
        chArray[index] = (char) text[index];
      result = new string(chArray);
    }
    else
      result = Encoding.Unicode.GetString(text, 0, text.Length);
    // check is recomputed and compared with the same formula applied to expected - 12; a mismatch
    // replaces the text with a number formatted from id, length and check.
    check += -295389690 - e + o + (check & 3) << 5;
    if (check != expected - 12 + ((e + 295389942 ^ o) + (expected - 12 & 3) << 5))
    {
      int fallback = id + length ^ (309046513 ^ e) - o ^ check & (e + 295391108 ^ o);
      StringBuilder format = new StringBuilder();
      int formatChar = -1839331615 - e - o;
      format.Append((char) (byte) formatChar);
      result = fallback.ToString(format.ToString());
    }
    // The string is stored under the id reached after any redirects, so the id originally asked
    // for is not cached.
    if (!skipCache & useCache)
    {
      result = string.Intern(result);
      StringTable.cache[id] = result;
      // At a fixed cache size the stream is closed and the header mask and token are dropped; a
      // later miss reopens the resource.
      if (StringTable.cache.Count == (295560656 ^ e ^ o))
      {
        lock (StringTable.cache)
        {
          StringTable.reader.Release();
          StringTable.reader = null;
          StringTable.headerKey = null;
          StringTable.publicKeyToken = null;
        }
      }
    }
    return result;
  }

  /// <summary>
  /// Falls back to parsing FullName when GetName throws.
  /// </summary>
  private static AssemblyName GetAssemblyName(Assembly assembly)
  {
    try
    {
      return assembly.GetName();
    }
    catch
    {
      return new AssemblyName(assembly.FullName);
    }
  }

  /// <summary>
  /// An empty token is turned into null so callers test only for null.
  /// </summary>
  private static byte[] GetPublicKeyToken(AssemblyName name)
  {
    byte[] publicKeyToken = name.GetPublicKeyToken();
    if (publicKeyToken != null && publicKeyToken.Length == 0)
      publicKeyToken = null;
    return publicKeyToken;
  }

  /// <summary>
  /// First checks the frame above index: an 8-byte token with specific first and last bytes passes.
  /// Otherwise any later frame whose method belongs to this assembly passes.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static bool IsTrustedCaller(StackTrace trace, int index)
  {
    index = index + 1;
    StackFrame frame = trace.GetFrame(index);
    Assembly assembly = frame != null ? frame.GetMethod()?.DeclaringType?.Assembly : null;
    if (assembly != null)
    {
      byte[] bytes = StringTable.GetPublicKeyToken(StringTable.GetAssemblyName(assembly));
      if (bytes != null && bytes.Length == 8 && bytes[0] == 183 && bytes[7] == 137)
        return true;
    }
    while (true)
    {
      frame = trace.GetFrame(index = index + 1);
      if (frame == null)
        break;
      assembly = frame.GetMethod()?.DeclaringType?.Assembly;
      if (assembly != null && assembly == typeof (StringTable).Assembly)
        return true;
    }
    return false;
  }

  /// <summary>
  /// Decodes a back-reference stream: each control byte flags the next eight items from bit 0
  /// upward, where a set bit means a 2-byte back-reference and a clear bit means a literal byte.
  /// </summary>
  private static void Decompress(byte[] source, int offset, byte[] target)
  {
    int written = 0;
    int control = 0;
    // Starting at 128 makes the first shift reach 256, so the first control byte is read before
    // any item.
    int bit = 128;
    int length = target.Length;
    while (written < length)
    {
      if ((bit = bit << 1) == 256)
      {
        bit = 1;
        control = source[offset++];
      }
      if ((control & bit) != 0)
      {
        // Count is the top 6 bits of the first byte plus 3 (3..66), and distance is the low 10
        // bits across both bytes. For bytes 0x14 0x05, count is 5 + 3 = 8 and distance is 0x1405 &
        // 1023 = 5.
        int count = (source[offset] >> 2) + 3;
        int distance = (source[offset] << 8 | source[offset + 1]) & 1023;
        offset += 2;
        int from = written - distance;
        // A reference before the start ends decoding, leaving the remaining output bytes zero.
        if (from < 0)
          return;
        // Copying byte by byte lets an overlapping run repeat recently written output.
        while (--count >= 0 && written < length)
          target[written++] = target[from++];
      }
      else
        target[written++] = source[offset++];
    }
  }

  /// <summary>
  /// Reads little-endian values from the resource stream through a 4-byte scratch buffer.
  /// </summary>
  private sealed class ResourceReader
  {
    private Stream stream;
    private byte[] buffer;

    public ResourceReader(Stream stream)
    {
      this.stream = stream;
      this.buffer = new byte[4];
    }

    public Stream GetStream()
    {
      return this.stream;
    }

    public short ReadInt16()
    {
      this.Fill(2);
      return (short) (this.buffer[0] | this.buffer[1] << 8);
    }

    public int ReadInt32()
    {
      this.Fill(4);
      return this.buffer[0] | this.buffer[1] << 8 | this.buffer[2] << 16 | this.buffer[3] << 24;
    }

    private static void ThrowEndOfStream() => throw new EndOfStreamException();

    /// <summary>
    /// Loops until count bytes arrive and throws EndOfStreamException if the stream ends first;
    /// count must not exceed 4.
    /// </summary>
    private void Fill(int count)
    {
      int read = 0;
      int chunk = 0;
      if (count == 1)
      {
        chunk = this.stream.ReadByte();
        if (chunk == -1)
          StringTable.ResourceReader.ThrowEndOfStream();
        this.buffer[0] = (byte) chunk;
        return;
      }
      do
      {
        chunk = this.stream.Read(this.buffer, read, count - read);
        if (chunk == 0)
          StringTable.ResourceReader.ThrowEndOfStream();
        read += chunk;
      }
      while (read < count);
    }

    /// <summary>
    /// Closes the stream once; stream and buffer are then null.
    /// </summary>
    public void Release()
    {
      Stream current = this.stream;
      this.stream = null;
      if (current != null)
        current.Close();
      this.buffer = null;
    }

    /// <summary>
    /// Unlike Fill, a short stream is not an error: the result is trimmed to the bytes actually
    /// read.
    /// </summary>
    public byte[] ReadBytes(int count)
    {
      if (count < 0)
        throw new ArgumentOutOfRangeException();
      byte[] buffer = new byte[count];
      int total = 0;
      do
      {
        int read = this.stream.Read(buffer, total, count);
        if (read == 0)
          break;
        total += read;
        count -= read;
      }
      while (count > 0);
      if (total != buffer.Length)
      {
        byte[] dst = new byte[total];
        Buffer.BlockCopy(buffer, 0, dst, 0, total);
        buffer = dst;
      }
      return buffer;
    }
  }
}
