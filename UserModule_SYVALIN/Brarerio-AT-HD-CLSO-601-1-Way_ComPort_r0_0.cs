/*
 * Turns serial text arriving on one buffered input into zone-tagged command strings on a single
 * string output, gated by a digital enable, and also sends a line announcing the serial port
 * settings. LogosSplusInitialize must run first: it creates every input, output and parameter,
 * registers each under its index constant, and attaches the two event handlers. FunctionMain then
 * sends the settings line once after initialization, and each press of ENABLE clears pending input
 * and sends it again. On each change of TX__DOLLAR__, the buffered text is wrapped with the zone
 * number and sent if ENABLE is high, and the buffer is emptied in both cases.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace UserModule_SYVALIN
{
    public class UserModuleClass_SYVALIN : Crestron.Logos.SplusObjects.SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        Crestron.Logos.SplusObjects.DigitalInput ENABLE;
        /// <summary>
        /// Accumulates incoming serial text, up to 256 characters as sized in LogosSplusInitialize,
        /// until a handler clears it.
        /// </summary>
        Crestron.Logos.SplusObjects.BufferInput TX__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput TO_SWT_MOD___DOLLAR__;
        /// <summary>
        /// Read as a ushort but cast to short when formatted, so values above 32767 would print as
        /// negative numbers.
        /// </summary>
        UShortParameter ZONE;
        StringParameter BAUDRATE;
        StringParameter DATABITS;
        StringParameter PARITY;
        StringParameter STOPBITS;
        CrestronString SLAST__DOLLAR__;
        CrestronString SJUNK__DOLLAR__;
        
        [Crestron.Logos.SplusObjects.SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : Crestron.Logos.SplusObjects.SplusStructureBase
        {
        
            public SplusNVRAM( Crestron.Logos.SplusObjects.SplusObject __caller__ ) : base( __caller__ ) {}
            
        }
        
        SplusNVRAM _SplusNVRAM = null;
        
        
        /// <summary>
        /// Runs on each rising edge of ENABLE, since it is attached through OnDigitalPush, so
        /// releasing the input does nothing.
        /// </summary>
        private object ENABLE_OnPush_0 ( object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                
                __context__.SourceCodeLine = 70;
                // Empties any text left in the buffer so that only data arriving after the
                // settings line is forwarded.
                Functions.ClearBuffer ( TX__DOLLAR__ ) ; 
                __context__.SourceCodeLine = 71;
                // With ZONE 3 and parameters "9600", "8", "N", "1", this emits
                // "RS232para3[9600,8,N,1]\r".
                MakeString ( TO_SWT_MOD___DOLLAR__ , "RS232para{0:d}[{1},{2},{3},{4}]\r", (short)( ZONE .Value), BAUDRATE , DATABITS , PARITY , STOPBITS ) ; 
                
                
            }
            
            catch (Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    /// <summary>
    /// Fires whenever new text lands in TX__DOLLAR__ and either forwards it or discards it,
    /// depending on the current ENABLE level.
    /// </summary>
    private object TX__DOLLAR___OnChange_1 ( object __EventInfo__ )
    
        { 
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            
                
                __context__.SourceCodeLine = 76;
                if ( Functions.TestForTrue  ( ( ENABLE  .Value)  ) ) 
                    { 
                    __context__.SourceCodeLine = 78;
                    MakeString ( SLAST__DOLLAR__ , "RS232zone{0:d}[{1}]\r\r\n", (short)( ZONE .Value), TX__DOLLAR__ ) ; 
                    __context__.SourceCodeLine = 79;
                    // With ZONE 3 and buffered text "ABC", this emits "RS232zone3[ABC]\r",
                    // carrying the whole buffer content.
                    MakeString ( TO_SWT_MOD___DOLLAR__ , "RS232zone{0:d}[{1}]\r", (short)( ZONE .Value), TX__DOLLAR__ ) ; 
                    __context__.SourceCodeLine = 80;
                    // Clearing after sending keeps the next change from repeating text that was
                    // already forwarded, because the buffer otherwise keeps accumulating.
                    Functions.ClearBuffer ( TX__DOLLAR__ ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 83;
                    // While disabled, incoming text is dropped rather than held, so enabling later
                    // does not flush a backlog.
                    Functions.ClearBuffer ( TX__DOLLAR__ ) ; 
                    }
                
                
            }
            
            catch (Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    /// <summary>
    /// Startup entry point that sends the same settings line as the ENABLE handler, so the port
    /// settings go out once without needing a press.
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        {
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            
            
            __context__.SourceCodeLine = 89;
            // Waits for initialization so that the parameter values are available before they are
            // formatted.
            WaitForInitializationComplete ( ) ; 
            __context__.SourceCodeLine = 90;
            MakeString ( TO_SWT_MOD___DOLLAR__ , "RS232para{0:d}[{1},{2},{3},{4}]\r", (short)( ZONE .Value), BAUDRATE , DATABITS , PARITY , STOPBITS ) ; 
            
            
        }
        catch (Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( ); }
        return __obj__;
        }
        
    public override void LogosSplusInitialize()
        {
        SocketInfo __socketinfo__ = new SocketInfo( 1, this );
        InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
        _SplusNVRAM = new SplusNVRAM( this );
        
        SLAST__DOLLAR__  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 256, this );
        SJUNK__DOLLAR__  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 256, this );
        
        
        // The 256 here caps how much text can accumulate between clears.
        TX__DOLLAR__ = new Crestron.Logos.SplusObjects.BufferInput( TX__DOLLAR____AnalogSerialInput__, 256, this );
        m_StringInputList.Add( TX__DOLLAR____AnalogSerialInput__, TX__DOLLAR__ );
        
        ZONE = new Crestron.Logos.SplusObjects.UShortParameter( ZONE__Parameter__, this );
        m_ParameterList.Add( ZONE__Parameter__, ZONE );
        
        BAUDRATE = new Crestron.Logos.SplusObjects.StringParameter( BAUDRATE__Parameter__, this );
        m_ParameterList.Add( BAUDRATE__Parameter__, BAUDRATE );
        
        DATABITS = new Crestron.Logos.SplusObjects.StringParameter( DATABITS__Parameter__, this );
        m_ParameterList.Add( DATABITS__Parameter__, DATABITS );
        
        PARITY = new Crestron.Logos.SplusObjects.StringParameter( PARITY__Parameter__, this );
        m_ParameterList.Add( PARITY__Parameter__, PARITY );
        
        STOPBITS = new Crestron.Logos.SplusObjects.StringParameter( STOPBITS__Parameter__, this );
        m_ParameterList.Add( STOPBITS__Parameter__, STOPBITS );
        
        ENABLE = new Crestron.Logos.SplusObjects.DigitalInput( ENABLE__DigitalInput__, this );
        m_DigitalInputList.Add( ENABLE__DigitalInput__, ENABLE );
        
        TO_SWT_MOD___DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( TO_SWT_MOD___DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( TO_SWT_MOD___DOLLAR____AnalogSerialOutput__, TO_SWT_MOD___DOLLAR__ );
        
        
        // Handlers are attached after every signal exists, because each handler reads ZONE, ENABLE
        // and the output.
        ENABLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( ENABLE_OnPush_0, false ) );
        TX__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( TX__DOLLAR___OnChange_1, false ) );
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        // The NVRAM structure has no members, so nothing is kept across restarts.
        NVRAM = _SplusNVRAM;
        
        }
        public override void LogosSimplSharpInitialize()
            {
            
            
            }
        public UserModuleClass_SYVALIN ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        
        /// <summary>
        /// Index constants must match the signal and parameter positions the framework uses; the
        /// input, the buffer and the output each use index 0 in their own lists, and the parameters
        /// occupy 10 through 14.
        /// </summary>
        const uint ENABLE__DigitalInput__ = 0;
        const uint TX__DOLLAR____AnalogSerialInput__ = 0;
        const uint TO_SWT_MOD___DOLLAR____AnalogSerialOutput__ = 0;
        const uint ZONE__Parameter__ = 10;
        const uint BAUDRATE__Parameter__ = 11;
        const uint DATABITS__Parameter__ = 12;
        const uint PARITY__Parameter__ = 13;
        const uint STOPBITS__Parameter__ = 14;
        
/// <summary>
/// Returns 1 for null and 0 otherwise, giving an integer result instead of a bool.
/// </summary>
public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }

   /// <summary>
   /// Wraps CEvent so that Reset, Set and Wait return 1 or 0 instead of true or false.
   /// </summary>
   public class __CEvent__ : CEvent
    {
        public __CEvent__() {}
        public void Close() { base.Close(); }
        
         public int Reset() { return base.Reset() ? 1 : 0; }
        
        
        public int Set() { return base.Set() ? 1 : 0; }
        
        
        public int Wait( int timeOutInMs ){ return base.Wait( timeOutInMs ) ? 1 : 0; }
    
    } 
    
   /// <summary>
   /// Wraps CMutex the same way, with WaitForMutex returning 1 on success and 0 otherwise.
   /// </summary>
   public class __CMutex__ : CMutex
    {
        public __CMutex__() {}
        public void Close() { base.Close(); }
        
         public void ReleaseMutex() { base.ReleaseMutex(); }
        
        public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        
        
    }
}
