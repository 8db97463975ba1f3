using com.game.module.test;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// The settings' control, built with the others at start; the settings are kept on the device
    /// (SystemSettingMode), so it registers no reply.
    /// </summary>
    public class SystemSettingControl : BaseControl<SystemSettingControl>
    {
    }
}
