/*
 * A Facebook login button whose click logs out when already connected, instead of closing the
 * parent window.
 */
using H.Common;

namespace H.Internal.Windows
{
    public class SettingsFBLoginButton : FacebookLoginButton
    {
        public override void OnClick()
        {
            if (!isConnected)
            {
                HCommon.Social.LogInFacebook();
            }
            else
            {
                HCommon.Social.FBLogOut();
            }
        }
    }
}
