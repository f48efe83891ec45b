/*
 * Turns PlayerData into bytes and back, field by field, in a fixed order.
 */
using System.IO;

/// <summary>
/// Writes the nine PlayerData fields with BinaryWriter: three ints of 4 bytes, four bools of 1 byte
/// and two floats of 4 bytes, for 24 bytes in all. DeserializeToObject reads them back in the same
/// order, so both lists must change together. An array shorter than 24 bytes makes a read throw
/// EndOfStreamException.
/// </summary>
public static class BinatySerialization
{
    public static byte[] SerializeByte(PlayerData data)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(data.CurrentLevel);
                writer.Write(data.OpenedLevels);
                writer.Write(data.TutorialLevel);
                writer.Write(data.AdsStop);
                writer.Write(data.ShowTutorial);
                writer.Write(data.Sounds);
                writer.Write(data.FadeEffect);
                writer.Write(data.GridOpacity);
                writer.Write(data.TrapOpacity);
            }
            // ToArray is called after the writer has been disposed, which flushes it;
            // MemoryStream.ToArray still works on a closed stream.
            return stream.ToArray();
        }
    }

    public static PlayerData DeserializeToObject(byte[] bytes)
    {
        using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes)))
        {
            PlayerData data = new PlayerData();
            data.CurrentLevel = reader.ReadInt32();
            data.OpenedLevels = reader.ReadInt32();
            data.TutorialLevel = reader.ReadInt32();
            data.AdsStop = reader.ReadBoolean();
            data.ShowTutorial = reader.ReadBoolean();
            data.Sounds = reader.ReadBoolean();
            data.FadeEffect = reader.ReadBoolean();
            data.GridOpacity = reader.ReadSingle();
            data.TrapOpacity = reader.ReadSingle();
            return data;
        }
    }
}
