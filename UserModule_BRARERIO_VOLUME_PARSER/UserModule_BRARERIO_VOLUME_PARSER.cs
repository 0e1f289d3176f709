/*
 * Sorts serial text arriving on one buffered input into nine string outputs, choosing the output
 * by which volume keyword the text contains. LogosSplusInitialize builds the outputs and the
 * input, registers each under its index and then attaches the change handler. FunctionMain only
 * waits for initialization to finish. On every input change the handler tests the keywords in a
 * fixed order: MVOL, LVOL, S1VOL to S6VOL, and finally the bare VOL. On a match it copies the
 * whole buffer to that output and clears the buffer. Text with no keyword stays in the buffer and
 * is joined by the next input.
 */
using System;
using Crestron.SimplSharp;
using Crestron.SimplSharpPro;
using Crestron.SimplSharpPro.CrestronThread;
using Crestron.SimplSharpPro.Diagnostics;
using Crestron.SimplSharpPro.DeviceSupport;
using Crestron.SimplSharp.CrestronXmlLinq;
using Crestron.Logos.SplusObjects;
using Crestron.Logos.SplusLibrary;

namespace UserModule_BRARERIO_VOLUME_PARSER
{
    /// <summary>
    /// Module class whose inputs and outputs are looked up by the index constants below, so each
    /// constant must match its registration in LogosSplusInitialize.
    /// </summary>
    public class UserModuleClass_BRARERIO_VOLUME_PARSER : Crestron.Logos.SplusObjects.SplusObject
    {
        
        /// <summary>
        /// The input index is counted separately from the output indices, so index 0 is used both
        /// here and for the program output.
        /// </summary>
        const uint TX__DOLLAR____AnalogSerialInput__ = 0;
        /// <summary>
        /// Output indices 0 to 8, one per keyword branch in the change handler.
        /// </summary>
        const uint PROGRAM_RX__DOLLAR____AnalogSerialOutput__ = 0;
        const uint MIC_RX__DOLLAR____AnalogSerialOutput__ = 1;
        const uint LINE_RX__DOLLAR____AnalogSerialOutput__ = 2;
        const uint S1_RX__DOLLAR____AnalogSerialOutput__ = 3;
        const uint S2_RX__DOLLAR____AnalogSerialOutput__ = 4;
        const uint S3_RX__DOLLAR____AnalogSerialOutput__ = 5;
        const uint S4_RX__DOLLAR____AnalogSerialOutput__ = 6;
        const uint S5_RX__DOLLAR____AnalogSerialOutput__ = 7;
        const uint S6_RX__DOLLAR____AnalogSerialOutput__ = 8;
        
        /// <summary>
        /// Accumulating input; its text is kept between changes until a keyword branch clears it.
        /// </summary>
        Crestron.Logos.SplusObjects.BufferInput TX__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput PROGRAM_RX__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput MIC_RX__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput LINE_RX__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput S1_RX__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput S2_RX__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput S3_RX__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput S4_RX__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput S5_RX__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput S6_RX__DOLLAR__;
        
        /// <summary>
        /// Structure with no fields, created during initialization and exposed as NVRAM.
        /// </summary>
        SplusNVRAM _SplusNVRAM = null;
        
    /// <summary>
    /// Entry point; it only blocks until initialization completes, and all parsing happens in the
    /// input change handler.
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        { 
        try
        {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        __context__.SourceCodeLine = 87;
        WaitForInitializationComplete ( ) ; 
        
        
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(); }
        return __obj__;
        }
        
    /// <summary>
    /// Each keyword check runs against the current buffer, so once one branch clears the buffer,
    /// every later Find in the same call sees empty text and fails. That is what limits a call to
    /// one output when several keywords would otherwise match.
    /// </summary>
    object TX__DOLLAR___OnChange_0 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __eventArgs__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__eventArgs__);
            
            __context__.SourceCodeLine = 29;
            // Find gives the keyword's position, or 0 when it is absent, and TestForTrue treats
            // any nonzero result as a match. Example: buffer "S3VOL 40" misses MVOL, LVOL, S1VOL
            // and S2VOL, then matches S3VOL.
            if ( Functions.TestForTrue  ( ( Functions.Find( "MVOL" , TX__DOLLAR__))  ) ) 
                { 
                __context__.SourceCodeLine = 31;
                // The whole buffer is sent, including the keyword and any earlier unmatched text
                // still held in the buffer.
                MIC_RX__DOLLAR__  .UpdateValue ( TX__DOLLAR__  ) ; 
                __context__.SourceCodeLine = 32;
                // Clearing here keeps the final bare VOL test from also sending this same text to
                // the program output.
                Functions.ClearBuffer ( TX__DOLLAR__ ) ; 
                } 
            
            __context__.SourceCodeLine = 35;
            if ( Functions.TestForTrue  ( ( Functions.Find( "LVOL" , TX__DOLLAR__))  ) ) 
                { 
                __context__.SourceCodeLine = 37;
                LINE_RX__DOLLAR__  .UpdateValue ( TX__DOLLAR__  ) ; 
                __context__.SourceCodeLine = 38;
                Functions.ClearBuffer ( TX__DOLLAR__ ) ; 
                } 
            
            __context__.SourceCodeLine = 41;
            // S1VOL to S6VOL differ only by digit, so one buffer can match at most one of them
            // unless it holds two messages.
            if ( Functions.TestForTrue  ( ( Functions.Find( "S1VOL" , TX__DOLLAR__))  ) ) 
                { 
                __context__.SourceCodeLine = 43;
                S1_RX__DOLLAR__  .UpdateValue ( TX__DOLLAR__  ) ; 
                __context__.SourceCodeLine = 44;
                Functions.ClearBuffer ( TX__DOLLAR__ ) ; 
                } 
            
            __context__.SourceCodeLine = 47;
            if ( Functions.TestForTrue  ( ( Functions.Find( "S2VOL" , TX__DOLLAR__))  ) ) 
                { 
                __context__.SourceCodeLine = 49;
                S2_RX__DOLLAR__  .UpdateValue ( TX__DOLLAR__  ) ; 
                __context__.SourceCodeLine = 50;
                Functions.ClearBuffer ( TX__DOLLAR__ ) ; 
                } 
            
            __context__.SourceCodeLine = 52;
            if ( Functions.TestForTrue  ( ( Functions.Find( "S3VOL" , TX__DOLLAR__))  ) ) 
                { 
                __context__.SourceCodeLine = 54;
                S3_RX__DOLLAR__  .UpdateValue ( TX__DOLLAR__  ) ; 
                __context__.SourceCodeLine = 55;
                Functions.ClearBuffer ( TX__DOLLAR__ ) ; 
                } 
            
            __context__.SourceCodeLine = 57;
            if ( Functions.TestForTrue  ( ( Functions.Find( "S4VOL" , TX__DOLLAR__))  ) ) 
                { 
                __context__.SourceCodeLine = 59;
                S4_RX__DOLLAR__  .UpdateValue ( TX__DOLLAR__  ) ; 
                __context__.SourceCodeLine = 60;
                Functions.ClearBuffer ( TX__DOLLAR__ ) ; 
                } 
            
            __context__.SourceCodeLine = 62;
            if ( Functions.TestForTrue  ( ( Functions.Find( "S5VOL" , TX__DOLLAR__))  ) ) 
                { 
                __context__.SourceCodeLine = 64;
                S5_RX__DOLLAR__  .UpdateValue ( TX__DOLLAR__  ) ; 
                __context__.SourceCodeLine = 65;
                Functions.ClearBuffer ( TX__DOLLAR__ ) ; 
                } 
            
            __context__.SourceCodeLine = 67;
            if ( Functions.TestForTrue  ( ( Functions.Find( "S6VOL" , TX__DOLLAR__))  ) ) 
                { 
                __context__.SourceCodeLine = 69;
                S6_RX__DOLLAR__  .UpdateValue ( TX__DOLLAR__  ) ; 
                __context__.SourceCodeLine = 70;
                Functions.ClearBuffer ( TX__DOLLAR__ ) ; 
                } 
            
            __context__.SourceCodeLine = 72;
            // Every earlier keyword contains VOL, so this test has to stay last. Example: buffer
            // "VOL 25" fails all eight earlier tests and reaches only the program output. Buffer
            // "MVOL 10" was already cleared above and fails here.
            if ( Functions.TestForTrue  ( ( Functions.Find( "VOL" , TX__DOLLAR__))  ) ) 
                { 
                __context__.SourceCodeLine = 74;
                PROGRAM_RX__DOLLAR__  .UpdateValue ( TX__DOLLAR__  ) ; 
                __context__.SourceCodeLine = 75;
                // Clearing leaves the buffer empty for the next message.
                Functions.ClearBuffer ( TX__DOLLAR__ ) ; 
                } 
            
        
        
            
        }
            
            
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( __eventArgs__ ); }
        // The handler returns the module instance whatever the outcome, and exceptions are passed
        // to ObjectCatchHandler instead of being thrown.
        return this;
        
    }
    
/// <summary>
/// Builds every signal object and registers it before attaching the change handler, so the handler
/// never runs while an output field is still null.
/// </summary>
public override void LogosSplusInitialize()
    {
        SocketInfo __socketinfo__ = new SocketInfo( 1, this );
        InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
        // The storage object is created first, and its attribute list is filled and assigned only
        // after all signals are registered.
        _SplusNVRAM = new SplusNVRAM( this );
        
        // Each output is constructed with its index and added to m_StringOutputList under that
        // same index.
        PROGRAM_RX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( PROGRAM_RX__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( PROGRAM_RX__DOLLAR____AnalogSerialOutput__, PROGRAM_RX__DOLLAR__ );
        
        MIC_RX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( MIC_RX__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( MIC_RX__DOLLAR____AnalogSerialOutput__, MIC_RX__DOLLAR__ );
        
        LINE_RX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( LINE_RX__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( LINE_RX__DOLLAR____AnalogSerialOutput__, LINE_RX__DOLLAR__ );
        
        S1_RX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( S1_RX__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( S1_RX__DOLLAR____AnalogSerialOutput__, S1_RX__DOLLAR__ );
        
        S2_RX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( S2_RX__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( S2_RX__DOLLAR____AnalogSerialOutput__, S2_RX__DOLLAR__ );
        
        S3_RX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( S3_RX__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( S3_RX__DOLLAR____AnalogSerialOutput__, S3_RX__DOLLAR__ );
        
        S4_RX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( S4_RX__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( S4_RX__DOLLAR____AnalogSerialOutput__, S4_RX__DOLLAR__ );
        
        S5_RX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( S5_RX__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( S5_RX__DOLLAR____AnalogSerialOutput__, S5_RX__DOLLAR__ );
        
        S6_RX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( S6_RX__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( S6_RX__DOLLAR____AnalogSerialOutput__, S6_RX__DOLLAR__ );
        
        // Input buffer sized 15 and registered in m_StringInputList at index 0.
        TX__DOLLAR__ = new Crestron.Logos.SplusObjects.BufferInput( TX__DOLLAR____AnalogSerialInput__, 15, this );
        m_StringInputList.Add( TX__DOLLAR____AnalogSerialInput__, TX__DOLLAR__ );
        
        
        // The handler is added after the buffer exists, and it fires whenever serial data changes
        // on this input.
        TX__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( TX__DOLLAR___OnChange_0, true ) );
        
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        // Publishes the empty storage structure through the inherited NVRAM member.
        NVRAM = _SplusNVRAM;
        
    }
    
    /// <summary>
    /// No extra setup runs at this stage.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        
        
    }
    
    /// <summary>
    /// Passes the instance name, reference ID and string encoding straight to the base module.
    /// </summary>
    public UserModuleClass_BRARERIO_VOLUME_PARSER ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) { }
    
    
    /// <summary>
    /// Returns an integer flag, 1 for null and 0 otherwise, in place of a bool.
    /// </summary>
    public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
    
    
    /// <summary>
    /// Static, so one lock object is shared by all instances of this module.
    /// </summary>
    private static CCriticalSection g_criticalSection = new CCriticalSection();
    
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base ( __caller__ ) {}
        
        
    };
    
    /// <summary>
    /// Event wrapper whose Reset, Set and Wait turn the base bool results into 1 or 0.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() {}
        public void Close() { base.Close(); }
        public int Reset() { return base.Reset() ? 1 : 0; }
        public int Set() { return base.Set() ? 1 : 0; }
        public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
    }
    /// <summary>
    /// Mutex wrapper that turns the bool from WaitForMutex into 1 or 0, in the same integer style
    /// as the event wrapper.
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
