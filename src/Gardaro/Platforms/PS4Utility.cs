using Rewired;

namespace Gardaro.Platforms
{
    /// <summary>
    /// The UI submit and cancel actions. The PS4 system setting that swaps the two buttons is not
    /// read on other platforms, so no id is swapped there.
    /// </summary>
    public static class PS4Utility
    {
        public static int GetSubmitActionId()
        {
            return ReInput.mapping.GetActionId("UISubmit");
        }

        public static int GetCancelActionId()
        {
            return ReInput.mapping.GetActionId("UIExit");
        }

        public static int SwapActionIdWithSystemSetting(int actionId)
        {
            return actionId;
        }
    }
}
