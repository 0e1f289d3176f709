// Stand-in for the SIMPL+ runtime's signal objects (no registry serves it): only the types and
// members that the two user modules use, plus the few members a host needs to set parameters,
// drive inputs and see outputs. Every handler runs on the caller's thread, in the order added.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Crestron.Logos.SplusObjects
{
    public enum CrestronStringEncoding { eEncodingASCII }

    public class SignalEventArgs : EventArgs
    {
    }

    public class SplusExecutionContext
    {
        public int SourceCodeLine;
    }

    public class InputChangeHandlerWrapper
    {
        readonly Func<object, object> handler;

        /// <param name="threadSafe">Not used: the stand-in runs every handler on the caller's thread.</param>
        public InputChangeHandlerWrapper(Func<object, object> handler, bool threadSafe) { this.handler = handler; }

        internal static void RunAll(List<InputChangeHandlerWrapper> handlers)
        {
            foreach (InputChangeHandlerWrapper wrapper in handlers)
                wrapper.handler(new SignalEventArgs());
        }
    }

    public abstract class SplusObject
    {
        readonly string instanceName;
        SplusExecutionContext lastContext;

        protected Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        protected Dictionary<uint, BufferInput> m_StringInputList = new Dictionary<uint, BufferInput>();
        protected Dictionary<uint, object> m_ParameterList = new Dictionary<uint, object>();
        protected Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        protected SplusStructureBase NVRAM;

        /// <summary>Raised with the output's index and the value for every value a string output sends.</summary>
        public event Action<uint, string> StringOutputSent;

        protected SplusObject(string instanceName, string referenceId, CrestronStringEncoding encoding)
        {
            this.instanceName = instanceName;
        }

        public abstract void LogosSplusInitialize();
        public abstract void LogosSimplSharpInitialize();
        public abstract object FunctionMain(object obj);

        /// <summary>Sets parameter <paramref name="index"/> from its text, as the SIMPL program gives it.</summary>
        public void SetParameter(uint index, string text)
        {
            if (m_ParameterList[index] is UShortParameter number)
                number.Value = ushort.Parse(text, CultureInfo.InvariantCulture);
            else
                ((StringParameter)m_ParameterList[index]).Text = text;
        }

        public void SetDigitalInput(uint index, ushort value) { m_DigitalInputList[index].Set(value); }

        public void AppendStringInput(uint index, string text) { m_StringInputList[index].Append(text); }

        internal void OnStringOutputSent(uint index, string value) { StringOutputSent?.Invoke(index, value); }

        protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args)
        {
            return lastContext = new SplusExecutionContext();
        }

        protected SplusExecutionContext SplusFunctionMainStartCode()
        {
            return lastContext = new SplusExecutionContext();
        }

        /// <summary>Returns at once: the host sets the parameters before it runs FunctionMain.</summary>
        protected void WaitForInitializationComplete()
        {
        }

        protected void ObjectCatchHandler(Exception e)
        {
            Console.Error.WriteLine("{0}: line {1}: {2}", instanceName, lastContext?.SourceCodeLine, e);
        }

        /// <summary>Nothing to release: the stand-in holds no lock or thread for a handler.</summary>
        protected void ObjectFinallyHandler()
        {
        }

        protected void ObjectFinallyHandler(SignalEventArgs args)
        {
        }

        protected void MakeString(StringOutput target, string format, params object[] args)
        {
            target.Send(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        protected void MakeString(CrestronString target, string format, params object[] args)
        {
            target.Assign(string.Format(CultureInfo.InvariantCulture, format, args));
        }
    }

    public class CrestronString
    {
        readonly int maxLength;
        string text = "";

        public CrestronString(CrestronStringEncoding encoding, int maxLength, SplusObject owner) { this.maxLength = maxLength; }

        internal void Assign(string value) { text = value.Length > maxLength ? value.Substring(0, maxLength) : value; }

        public override string ToString() { return text; }
    }

    public class DigitalInput
    {
        public List<InputChangeHandlerWrapper> OnDigitalPush = new List<InputChangeHandlerWrapper>();

        public DigitalInput(uint index, SplusObject owner) { }

        public ushort Value { get; private set; }

        internal void Set(ushort value)
        {
            bool rising = Value == 0 && value != 0;
            Value = value;
            if (rising)
                InputChangeHandlerWrapper.RunAll(OnDigitalPush);
        }
    }

    /// <summary>A string input that collects text: at most its size is kept, the oldest dropped first.</summary>
    public class BufferInput
    {
        readonly int size;
        string text = "";
        public List<InputChangeHandlerWrapper> OnSerialChange = new List<InputChangeHandlerWrapper>();

        public BufferInput(uint index, int size, SplusObject owner) { this.size = size; }

        internal void Append(string value)
        {
            text += value;
            if (text.Length > size)
                text = text.Substring(text.Length - size);
            InputChangeHandlerWrapper.RunAll(OnSerialChange);
        }

        internal void Clear() { text = ""; }

        public override string ToString() { return text; }
    }

    public class StringOutput
    {
        readonly uint index;
        readonly SplusObject owner;

        public StringOutput(uint index, SplusObject owner)
        {
            this.index = index;
            this.owner = owner;
        }

        /// <summary>The last value sent.</summary>
        public string Value { get; private set; } = "";

        public void UpdateValue(BufferInput buffer) { Send(buffer.ToString()); }

        internal void Send(string value)
        {
            Value = value;
            owner.OnStringOutputSent(index, value);
        }
    }

    public class UShortParameter
    {
        public UShortParameter(uint index, SplusObject owner) { }

        public ushort Value { get; internal set; }
    }

    public class StringParameter
    {
        public StringParameter(uint index, SplusObject owner) { }

        internal string Text = "";

        public override string ToString() { return Text; }
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject caller) { }

        /// <summary>Nothing to collect: the stand-in keeps no NVRAM fields across restarts.</summary>
        public void PopulateCustomAttributeList(bool value)
        {
        }
    }

    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int index, bool isNvram, bool isArray) { }
    }
}
