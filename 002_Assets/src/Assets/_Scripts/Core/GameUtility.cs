using System;
using System.Text;
using UnityEngine;

public class GameUtility
{
    public const int MAX_ROLE_LEVEL = 100;

    // 战斗物品的种类（GameFactory.battleItemPrefabs的下标）
    public enum BattleItem
    {
        DropChest,
    }

    // 资源包的种类
    public enum AssetBundleType
    {
        Unit,
    }

    /// <summary>Local time of a unix time in seconds.</summary>
    public static DateTime GetDateTime(int unixTime)
    {
        // Converted to the device's time zone.
        return DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
    }

    /// <summary>The size of the UI's screen in UI units: the design resolution.</summary>
    public static Vector2 GetUIAdaptResolution(GameObject ui)
    {
        // The ui argument is not read; this is always 720x1280.
        return new Vector2(720, 1280);
    }

    /// <summary>The factory on the object tagged with its name.</summary>
    public static AbstractFactory GetFactory(string name)
    {
        // Null when no object has the tag. Unity throws if the tag is not defined.
        GameObject entry = GameObject.FindGameObjectWithTag(name);
        return entry == null ? null : entry.GetComponent<AbstractFactory>();
    }

    /// <summary>"mm:ss", or "h:mm:ss" from an hour on.</summary>
    public static string GetTimerFormat(int seconds)
    {
        // Negatives show as "00:00".
        if (seconds < 0)
            seconds = 0;
        // E.g. 3725 gives "1:02:05" and 125 gives "02:05"; hours are not padded.
        if (seconds >= 3600)
            return string.Format("{0}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }

    /// <summary>A deep copy of a proto message.</summary>
    public static T CloneOf<T>(T value) where T : class
    {
        return value == null ? null : ProtoBuf.Serializer.DeepClone(value);
    }

    /// <summary>The equipment's attributes with its strengthen and stars, a line each: {0} the name, {1} the value.</summary>
    public static string GetBaseEquipPropDesc(GoodsNode goods, string format)
    {
        StringBuilder builder = new StringBuilder();
        foreach (var pair in goods.FinalAttrs.attributes)
        {
            // Keys of 0 or below are not shown.
            if (pair.Key > 0)
                builder.AppendLine(MyAttributesManager.Instance.DescribeAttribute(pair.Key, pair.Value, format));
        }
        return builder.ToString();
    }

    /// <summary>The levels of the equipment's suit, a line each, in activeFormat when the hero (else its holder) wears that many pieces.</summary>
    public static string GetSuitPropDesc(GoodsNode goods, HeroInfo hero, string activeFormat, string inactiveFormat)
    {
        SuitConfig[] configs = MyAttributesManager.Instance.GetSuitConfig(goods.Config.suit_id);
        if (configs == null)
            return string.Empty;
        int suitId, suitNum;
        // With no hero given, the hero wearing the item decides which levels are active.
        MyAttributesManager.Instance.CheckHeroSuit(hero ?? goods.LocateHero, out suitId, out suitNum);
        StringBuilder builder = new StringBuilder();
        foreach (SuitConfig config in configs)
        {
            string line = string.Format(MyLanguageManager.Instance.GetSysText("suit_pieces"), config.suit_num);
            // attr_value is read in step with attr_type, so it must be at least as long.
            for (int i = 0; i < config.attr_type.Length; i++)
                line += " " + MyAttributesManager.Instance.DescribeAttribute(config.attr_type[i], config.attr_value[i], "{0}+{1}");
            // Active only for the same suit with enough pieces, e.g. 4 pieces worn activate the 2-
            // and 4-piece levels.
            builder.AppendLine(string.Format(suitId == config.suit_id && suitNum >= config.suit_num ? activeFormat : inactiveFormat, line));
        }
        return builder.ToString();
    }
}

public static class ColorUtils
{
    /// <summary>A colour from 0xRRGGBBAA.</summary>
    public static Color FromRGBA(uint rgba)
    {
        // E.g. 0xFF000080 is red with alpha 128/255, about 0.5.
        return new Color((rgba >> 24 & 0xff) / 255f, (rgba >> 16 & 0xff) / 255f, (rgba >> 8 & 0xff) / 255f, (rgba & 0xff) / 255f);
    }
}

public static class StringUtil
{
    /// <summary>Breaks text into lines of at most width characters, keeping its own line breaks.</summary>
    public static string WarpWord(string text, int width)
    {
        // Null or empty text is returned as is; a width of 0 or less means no wrapping.
        if (string.IsNullOrEmpty(text) || width <= 0)
            return text;
        StringBuilder builder = new StringBuilder();
        int column = 0;
        foreach (char c in text)
        {
            if (c == '\n')
                column = 0;
            else if (column == width)
            {
                builder.Append('\n');
                column = 0;
            }
            if (c != '\n')
                column++;
            builder.Append(c);
        }
        return builder.ToString();
    }

    public static string WarpWord(string[] lines, int width)
    {
        // Each array item starts on its own line.
        return WarpWord(string.Join("\n", lines), width);
    }
}
