using System.Collections.Generic;
using Crestron.Logos.SplusObjects;
using UserModule_BRARERIO_VOLUME_PARSER;
using UserModule_SYVALIN;
using Xunit;

public class ModuleTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts with an empty list.
    /// </summary>
    readonly List<(uint Output, string Value)> sent = new List<(uint, string)>();

    // Starts a module as the example does: initialise, set parameters, watch outputs, FunctionMain.
    T Start<T>(T module, params string[] parameters) where T : SplusObject
    {
        module.LogosSplusInitialize();
        for (uint i = 0; i < parameters.Length; i++)
            module.SetParameter(10 + i, parameters[i]);
        module.StringOutputSent += (output, value) => sent.Add((output, value));
        module.FunctionMain(null);
        return module;
    }

    UserModuleClass_SYVALIN ComPort(string zone)
    {
        return Start(new UserModuleClass_SYVALIN("SYVALIN", "1", CrestronStringEncoding.eEncodingASCII), zone, "9600", "8", "N", "1");
    }

    [Fact]
    public void ComPortSendsPortSettingsAtStart()
    {
        ComPort("1");
        Assert.Equal(new[] { (0u, "RS232para1[9600,8,N,1]\r") }, sent);
    }

    [Fact]
    public void ComPortSendsPortSettingsOnEachRisingEdgeOfEnable()
    {
        var comPort = ComPort("1");
        sent.Clear();
        // Only the two changes from 0 to 1 send the settings; the change back to 0 sends nothing.
        comPort.SetDigitalInput(0, 1);
        comPort.SetDigitalInput(0, 0);
        comPort.SetDigitalInput(0, 1);
        Assert.Equal(new[] { (0u, "RS232para1[9600,8,N,1]\r"), (0u, "RS232para1[9600,8,N,1]\r") }, sent);
    }

    [Fact]
    public void ComPortForwardsTextOnlyWhileEnabled()
    {
        var comPort = ComPort("2");
        comPort.SetDigitalInput(0, 1);
        sent.Clear();
        comPort.AppendStringInput(0, "PWR ON");
        comPort.AppendStringInput(0, "INPUT 3");
        Assert.Equal(new[] { (0u, "RS232zone2[PWR ON]\r"), (0u, "RS232zone2[INPUT 3]\r") }, sent);

        comPort.SetDigitalInput(0, 0);
        sent.Clear();
        // While the input is 0 nothing is forwarded; the next rising edge resends the settings,
        // now with zone 2.
        comPort.AppendStringInput(0, "PWR OFF");
        Assert.Empty(sent);
        comPort.SetDigitalInput(0, 1);
        Assert.Equal(new[] { (0u, "RS232para2[9600,8,N,1]\r") }, sent);
    }

    [Fact]
    public void VolumeParserRoutesEachReplyToTheOutputOfItsTagOnly()
    {
        var parser = Start(new UserModuleClass_BRARERIO_VOLUME_PARSER("PARSER", "2", CrestronStringEncoding.eEncodingASCII));
        var replies = new[] { ("MVOL 12", 1u), ("LVOL 3", 2u), ("S1VOL 4", 3u), ("S2VOL 5", 4u), ("S3VOL 6", 5u),
            ("S4VOL 7", 6u), ("S5VOL 8", 7u), ("S6VOL 9", 8u), ("VOL 20", 0u) };
        foreach (var (reply, output) in replies)
        {
            sent.Clear();
            parser.AppendStringInput(0, reply);
            Assert.Equal(new[] { (output, reply) }, sent);
        }

        // Each earlier reply came out alone, so a match empties the buffer; the unmatched "ERR"
        // stays and goes out with the next reply, as "ERRMVOL 5" on output 1.
        sent.Clear();
        parser.AppendStringInput(0, "ERR");
        Assert.Empty(sent);
        parser.AppendStringInput(0, "MVOL 5");
        Assert.Equal(new[] { (1u, "ERRMVOL 5") }, sent);
    }
}
