// Stand-in for Colorful FX (not the real library; the real effects are camera image filters):
// the CC_ effect components with the fields src/ sets. Nothing is rendered here.
using UnityEngine;

public class CC_Blend : MonoBehaviour
{
    public float amount;
}

public class CC_RGBSplit : MonoBehaviour
{
    public float amount;
}

public class CC_RadialBlur : MonoBehaviour
{
    public float amount;
}

public class CC_Technicolor : MonoBehaviour
{
    public float amount;
}

public class CC_Glitch : MonoBehaviour
{
    public enum Mode { Interferences, Complete }

    public class InterferenceSettings
    {
        public float speed = 10f;
        public float density = 8f;
        public float maxDisplacement = 2f;
    }

    public class TearingSettings
    {
        public float speed = 1f;
    }

    public Mode mode = Mode.Interferences;
    public InterferenceSettings interferencesSettings = new InterferenceSettings();
    public TearingSettings tearingSettings = new TearingSettings();
}
