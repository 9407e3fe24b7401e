/*
 * Player settings for sound, background music and language. Both audio switches start enabled, and
 * the language takes its enum's default. The language is stored by enum name, so an unknown name
 * reads back as that default.
 */
using System;
using Serializer;

namespace DataSource
{
    [Serializable]
    public class GameOption : ISerializeData
    {
        public GameLanguage language;
        public bool enableSound = true;
        public bool enableBGM = true;

        public GameOption()
        {

        }

        /// <summary>
        /// ISerializeData实现
        /// </summary>
        public void Serialize(ISerializer so)
        {
            so.Convert(ref enableSound);
            so.Convert(ref enableBGM);
            so.ConvertEnum<GameLanguage>(ref language);
        }
        /// <summary>
        /// Two options are equal only when all three settings match.
        /// </summary>
        public bool DataEquals(object other)
        {
            GameOption otherInstance = other as GameOption;
            if (otherInstance == null)
                return false;

            return (enableSound == otherInstance.enableSound)
                && (enableBGM == otherInstance.enableBGM)
                && (language == otherInstance.language);
        }
    }
}
