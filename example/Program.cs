// Does the SIMPL program's part for both modules: sets SYVALIN's parameters from the arguments,
// starts both modules, drives their inputs from standard input and prints every string output.
using System;
using Crestron.Logos.SplusObjects;
using UserModule_BRARERIO_VOLUME_PARSER;
using UserModule_SYVALIN;

// Expects zone, baud rate, data bits, parity and stop bits, in that order.
if (args.Length != 5)
{
    Console.Error.WriteLine("usage: example ZONE BAUDRATE DATABITS PARITY STOPBITS   (e.g. 2 9600 8 N 1)");
    return 1;
}

var comPort = new UserModuleClass_SYVALIN("SYVALIN", "1", CrestronStringEncoding.eEncodingASCII);
var volumeParser = new UserModuleClass_BRARERIO_VOLUME_PARSER("VOLUME_PARSER", "2", CrestronStringEncoding.eEncodingASCII);
// Modules are initialised, then given parameters, then started; WaitForInitializationComplete
// returns at once, so FunctionMain sees only what is set by then.
comPort.LogosSplusInitialize();
volumeParser.LogosSplusInitialize();
// Argument i goes to parameter 10 + i, so "2 9600 8 N 1" sets parameter 10 to "2" through
// parameter 14 to "1".
for (uint i = 0; i < 5; i++)
    comPort.SetParameter(10 + i, args[i]);

string[] parserOutputs = { "PROGRAM_RX$", "MIC_RX$", "LINE_RX$", "S1_RX$", "S2_RX$", "S3_RX$", "S4_RX$", "S5_RX$", "S6_RX$" };
// Handlers are attached before FunctionMain, so output sent at start is printed.
comPort.StringOutputSent += (index, value) => Print("TO_SWT_MOD$", value);
volumeParser.StringOutputSent += (index, value) => Print(parserOutputs[index], value);
comPort.FunctionMain(null);
volumeParser.FunctionMain(null);

string line;
while ((line = Console.ReadLine()) != null)
{
    // line[7] is the digit, so "ENABLE 1" gives 1; only a change from 0 to nonzero runs the
    // input's handlers.
    if (line == "ENABLE 1" || line == "ENABLE 0")
        comPort.SetDigitalInput(0, (ushort)(line[7] - '0'));
    else if (line.StartsWith("TX$ "))
        comPort.AppendStringInput(0, line.Substring(4));
    else if (line.StartsWith("FB$ "))
        volumeParser.AppendStringInput(0, line.Substring(4));
    else
        Console.WriteLine("inputs: ENABLE 1 | ENABLE 0 | TX$ <text> (to SYVALIN) | FB$ <text> (switcher feedback to the volume parser)");
}
return 0;

static void Print(string output, string value)
{
    Console.WriteLine("{0} \"{1}\"", output, value.Replace("\r", "\\r").Replace("\n", "\\n"));
}
