/*
 * Checks which adapter SDKFactory builds for each platform tag, then how SDKHelper behaves on the
 * adapter without an SDK, on the Android one and on an iOS one: login handlers, app update, native
 * string calls, payment callbacks, the network flag during payment and the tracking calls logged
 * along the way.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Core;
using UnityEngine;
using Xunit;

// The platform SDK as the boot scene joins it: GameConfig, then SDKHelper with the adapter for the platform tag.
// The native side's answers arrive as messages sent to SDKHelper's GameObject; here only the test sends them.
public class SdkTests : EngineFixture
{
    // A native side that has the asked method.
    class NativeReply : SDKParent
    {
        /// <summary>
        /// GetCallStringMethodResult hands back only the result field of this answer, "6.00".
        /// </summary>
        public override string CallStringMethod(string className, string methodName, string json)
        {
            return "{\"exist\":\"true\",\"result\":\"6.00\"}";
        }
    }

    static SDKHelper StartSdk(PlatformDataEnum tag)
    {
        // The frame step runs the new component's first frame before the test calls into it.
        StartConfig(tag);
        SDKHelper sdk = new GameObject("SDKHelper").AddComponent<SDKHelper>();
        FrameLoop.Step();
        return sdk;
    }

    [Fact]
    public void FactoryPicksTheChannelAdapterOrOtherwiseTheOneOfTheRunningPlatform()
    {
        var cases = new Dictionary<PlatformDataEnum, Type> {
            { PlatformDataEnum.dorlevexAndroidRelease, typeof(DorleVexSDKHelper) }, { PlatformDataEnum.dorlevexAndroidQa, typeof(DorleVexSDKHelper) },
            { PlatformDataEnum.dorlevexIosSdk, typeof(DorleVexIOSHelper) }, { PlatformDataEnum.dorlevexIosSdkQa, typeof(DorleVexIOSHelper) },
            { PlatformDataEnum.ixdevikVietnamAndRelease, typeof(VnAndroidSdkHelper) }, { PlatformDataEnum.ixdevikVietnamIOSRelease, typeof(VnIOSSdkHelper) },
            { PlatformDataEnum.ixdevikIxmeTraIOSTest, typeof(TyIOSSdkHelper) }, { PlatformDataEnum.ixdevikIxmeTraIOSRelease, typeof(TyIOSSdkHelper) },
            { PlatformDataEnum.ixdevikIxmeTraAndTest, typeof(TWAndroidSdkHelper) },
            // No channel adapter: the desktop player gets the one without an SDK.
            { PlatformDataEnum.ixdevikTest, typeof(IxdevikSDKHelper) }, { PlatformDataEnum.ixdevikOut, typeof(IxdevikSDKHelper) },
            { PlatformDataEnum.ixdevikIxmeTraAndRelease, typeof(IxdevikSDKHelper) } };
        // Each tag gets its own GameObject so no adapter is added next to another.
        foreach (var c in cases)
            Assert.IsType(c.Value, SDKFactory.CreateSDKHelp(c.Key, new GameObject(c.Key.ToString())));
    }

    [Fact]
    public void WithoutAnSdkAutoLoginIsRefusedAndOnlyTheNativeMessageLogsIn()
    {
        SDKHelper sdk = StartSdk(PlatformDataEnum.ixdevikTest);
        List<string> seen = new List<string>();
        sdk.SetLoginHandler(() => seen.Add("in"), () => seen.Add("refused"));
        // ShowLoginView and AutoLogin without an SDK only call the refused handler; the in handler
        // runs when the loginSuccess message arrives, and SwitchLogin calls its callback at once.
        sdk.ShowLoginView();
        sdk.AutoLogin();
        FrameLoop.Step();
        sdk.gameObject.SendMessage("OnMessage", "loginSuccess::uid=7");
        sdk.SwitchLogin(() => seen.Add("switched"));
        Assert.Equal(new[] { "refused", "in", "switched" }, seen);

        // An empty URL opens nothing; only the non-empty one is opened.
        sdk.UpdateApp("");
        sdk.UpdateApp("http://127.0.0.1/app.apk");
        Assert.Equal(new[] { "http://127.0.0.1/app.apk" }, Application.openedUrls);

        // The desktop adapter has no native side and answers null; placing NativeReply in the
        // private _sdkParent field makes the same call return its result.
        Assert.Null(sdk.GetCallStringMethodResult("Store", "price", "{}"));
        typeof(SDKHelper).GetField("_sdkParent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sdk, sdk.gameObject.AddComponent<NativeReply>());
        Assert.Equal("6.00", sdk.GetCallStringMethodResult("Store", "price", "{}"));
    }

    [Fact]
    public void AndroidAdapterAsksJavaAndAPaymentIsPaidOnlyWhenTheNativeSideConfirmsIt()
    {
        List<string> tracked = new List<string>();
        // Tracking calls show up as log lines starting with "Tracking.", and the handler is added
        // before StartSdk so the init line is caught too.
        Application.logMessageReceived += (msg, stack, type) => { if (msg.StartsWith("Tracking.")) tracked.Add(msg); };
        SDKHelper sdk = StartSdk(PlatformDataEnum.dorlevexAndroidRelease);
        List<string> seen = new List<string>();
        sdk.SetLoginHandler(() => seen.Add("in"), () => seen.Add("refused"));
        sdk.AutoLogin();
        sdk.LogOut();
        sdk.ShowAccountCenter();
        sdk.SubmitExtraData("{\"roleID\":\"r7\"}", SDKHelper.TYPE_CREATE_ROLE);
        sdk.SubmitExtraData("{\"roleID\":\"r7\"}", SDKHelper.TYPE_ENTER_GAME);
        // Java answers defaults: no token, user id 0, no name or sub-channel, no switching (so it is reported at once).
        Assert.Equal(new object[] { null, "0", null, 0, null, 0 }, new object[] { sdk.GetSDKToken(), sdk.GetUserId(),
            sdk.GetSdkUserName(), sdk.GetSubChannelId(), sdk.GetCurChannelSubName(), sdk.IsSupportSwitchLogin() });
        // AutoLogin on this adapter calls neither login handler, so switched is the only entry
        // until the payment answers come.
        sdk.SwitchLogin(() => seen.Add("switched"));

        sdk.SetSdkPayCallBack(data => seen.Add("sdk paid " + data), data => seen.Add("sdk failed " + data));
        sdk.Pay("{\"orderId\":\"o1\",\"price\":\"6\"}", () => seen.Add("paid"), data => seen.Add("failed " + data));
        FrameLoop.Run(3);
        Assert.Equal(new[] { "switched" }, seen);
        // While a payment waits for the native side, dotCutNet is set, and neither Pay callback
        // has run after three frames.
        Assert.True(TcpGameClientForLua.ins.dotCutNet);

        // PayFaild runs the SDK-wide failure callback first and then the failure callback of the
        // waiting Pay.
        sdk.PayFaild("cancelled");
        sdk.Pay("{\"orderId\":\"o2\",\"price\":\"6\"}", () => seen.Add("paid"), data => seen.Add("failed " + data));
        // paySuccess only runs the Pay's own callback, so "sdk paid" never appears, and dotCutNet
        // is cleared.
        sdk.gameObject.SendMessage("OnMessage", "paySuccess::o2");
        Assert.Equal(new[] { "switched", "sdk failed cancelled", "failed cancelled", "paid" }, seen);
        Assert.False(TcpGameClientForLua.ins.dotCutNet);
        // register and login follow the role id in the create-role and enter-game data, and each
        // Pay adds a setOrder line with its order id, CNY and price.
        Assert.Equal(new[] { "Tracking.init YOUR_TRACKING_APP_KEY _default_", "Tracking.register r7", "Tracking.login r7",
            "Tracking.setOrder o1 CNY 6", "Tracking.setOrder o2 CNY 6" }, tracked);
    }

    [Fact]
    public void AnIosChannelHandsPayToTheNativeSdkAndIsNotPaidAtOnce()
    {
        SDKHelper sdk = StartSdk(PlatformDataEnum.dorlevexIosSdk);
        List<string> seen = new List<string>();
        // No iOS library here: the native call can't be made, and nothing reports the payment.
        Assert.Throws<DllNotFoundException>(() => sdk.Pay("{\"orderId\":\"o1\"}", () => seen.Add("paid"), data => seen.Add("failed " + data)));
        FrameLoop.Run(3);
        // The throw comes out of Pay itself, and three frames later no callback has run either.
        Assert.Empty(seen);
    }
}
