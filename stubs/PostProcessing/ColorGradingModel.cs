// Stand-in for the post-processing stack's ColorGradingModel: the colour grading settings, held
// as a whole block that the code reads and replaces.
using System;

namespace UnityEngine.PostProcessing
{
    [Serializable]
    public class ColorGradingModel
    {
        [Serializable]
        public struct BasicSettings
        {
            public float postExposure;
            public float temperature;
            public float tint;
            public float hueShift;
            public float saturation;
            public float contrast;
        }

        // The curves and the channel mixer are only carried over by the code; nothing reads into them.
        [Serializable]
        public struct ChannelMixerSettings
        {
        }

        [Serializable]
        public struct CurvesSettings
        {
        }

        [Serializable]
        public struct Settings
        {
            public BasicSettings basic;
            public ChannelMixerSettings channelMixer;
            public CurvesSettings curves;
        }

        [SerializeField]
        Settings m_Settings = new Settings
        {
            basic = new BasicSettings { contrast = 1f, saturation = 1f }
        };

        public Settings settings
        {
            get { return m_Settings; }
            set { m_Settings = value; }
        }
    }
}
