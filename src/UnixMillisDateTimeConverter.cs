/// <summary>
/// Converts DateTime to and from a JSON string. Read matches the text against a pattern and parses
/// group 1 as an invariant-culture integer of milliseconds added to the Unix epoch. If the match or
/// the parse fails, it tries DateTime.TryParse on the whole text and otherwise throws
/// JsonException. Write subtracts the epoch, rounds the total milliseconds to Int64 and places the
/// number into an invariant format string, so one and a half seconds after the epoch writes 1500.
/// </summary>
internal sealed class UnixMillisDateTimeConverter : System.Text.Json.Serialization.JsonConverter<System.DateTime> {
    private static readonly System.DateTime UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0);
    private static readonly System.Text.RegularExpressions.Regex DatePattern = new System.Text.RegularExpressions.Regex(StringTable.Get(-1394701045), System.Text.RegularExpressions.RegexOptions.CultureInvariant);
    public override System.DateTime Read(ref System.Text.Json.Utf8JsonReader utf8JsonReader, System.Type type, System.Text.Json.JsonSerializerOptions jsonSerializerOptions)
    {
        string input = utf8JsonReader.GetString();
        System.Text.RegularExpressions.Match match = DatePattern.Match(input);
        long num;
        if ((!match.Success || !long.TryParse(match.Groups[1].Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out num)))
        {
            System.DateTime result2 = System.DateTime.Now;
            if (System.DateTime.TryParse(input, out result2))
                return result2;
            throw new System.Text.Json.JsonException();
        }
        return UnixEpoch.AddMilliseconds((double)num);
    }

    public override void Write(System.Text.Json.Utf8JsonWriter utf8JsonWriter, System.DateTime dateTimeValue, System.Text.Json.JsonSerializerOptions jsonSerializerOptions)
    {
        System.TimeSpan timeSpan = (dateTimeValue - UnixEpoch);
        long value = System.Convert.ToInt64(timeSpan.TotalMilliseconds);
        string text = System.FormattableString.Invariant(System.Runtime.CompilerServices.FormattableStringFactory.Create(StringTable.Get(-1394701586), new object[1] { value }));
        utf8JsonWriter.WriteStringValue(text);
    }
}
