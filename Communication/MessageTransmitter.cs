using System;
using System.Reflection;

using log4net;

using SafetyTool.Communication;
using SafetyTool.Communication.Messages;


namespace SafetyTool.Communication
{
 /// <summary>
 /// Class for transmitting messages to the device
 /// </summary>
 internal sealed class MessageTransmitter : IDisposable
 {
   /// <summary>
   /// Constant for number of retries
   /// </summary>
   public const int Retries = 3;

   /// <summary>
   /// The logger is named after the declaring type.
   /// </summary>
   private static readonly ILog Log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
   private readonly object sendLock = new object();

   /// <summary>
   /// This counter is a byte and wraps from 255 to 0 without an exception.
   /// </summary>
   private byte packageCounter;
   private IDeviceConnection deviceConnection;
   private IMessage message;

   /// <summary>
   /// Initializes a new instance of the <see cref="MessageTransmitter"/> class.
   /// </summary>
   public MessageTransmitter( IDeviceConnection deviceConnection )
   {
     this.DeviceConnection = deviceConnection;
     this.PackageCounter = 0;
   }

   /// <summary>
   /// Raised when a message transmission is going to be retried.
   /// </summary>
   public event RetryTransmissionEventHandler RetryTransmission;

   /// <summary>
   /// Gets or sets the package counter.
   /// </summary>
   private byte PackageCounter
   {
     get { return this.packageCounter; }
     set { this.packageCounter = value; }
   }

   /// <summary>
   /// Gets or sets the device connection.
   /// </summary>
   private IDeviceConnection DeviceConnection
   {
     get { return this.deviceConnection; }
     set { this.deviceConnection = value; }
   }

   private IMessage Message
   {
     get { return this.message; }
     set { this.message = value; }
   }

   /// <summary>
   /// Gets a value indicating whether there is connection.
   /// </summary>
   public bool IsConnected
   {
     get
     {
       if (this.DeviceConnection == null)
       {
         return false;
       }

       return this.DeviceConnection.IsOnline();
     }
   }

   /// <summary>
   /// Connects the device.
   /// </summary>
   /// <exception cref="DeviceAccessException">Thrown if the connection is lost and can not be recovered.</exception>
   public void Connect()
   {
     if (this.DeviceConnection == null)
     {
       throw new DeviceAccessException( "The device connection is lost and can not be recovered." );
     }

     IDeviceResponse response = this.DeviceConnection.Connect();

     if (response == null)
     {
       throw new DeviceAccessException( "No Response received." );
     }

     switch (response.Classification)
     {
       case ResponseClassification.Ok:
         break;
       case ResponseClassification.Timeout:
         throw new TimeoutException( response.Message );
       case ResponseClassification.Error:
       default:
         throw new DeviceAccessException( response.Message );
     }
   }

   /// <summary>
   /// Sends the message.
   /// </summary>
   /// <param name="message">The message.</param>
   /// <exception cref="MessageFormatException">Thrown if the message is unexpected or unknown to the device.</exception>
   /// <exception cref="TimeoutException">Thrown if the message causes a timeout on device.</exception>
   /// <exception cref="CommunicationErrorException">Thrown if the message just caused an error (see the error code for details).</exception>
   public void SendMessage( IMessage message )
   {
     if (message == null)
     {
       throw new ArgumentNullException( "message" );
     }

     lock (this.sendLock)
     {
       this.Message = message;
       // Up to Retries attempts are caught and reported; the extra send after the loop lets its
       // exception reach the caller. That makes Retries + 1 tries in total, which is why the
       // messages print "of 4".
       for (int attempt = 1; attempt <= Retries; attempt++)
       {
         try
         {
           // Every attempt, including a retry, increments the package counter before sending.
           this.SendRequest();
           return;
         }
         catch (DeviceErrorException exception)
         {
           string error = string.Format( "Device error in received message - {0} of {1} tries", attempt, Retries + 1 );
           Log.Error( error, exception );
           this.RaiseRetryTransmission( exception, error, attempt );
         }
         catch (ChecksumException exception)
         {
           string error = string.Format( "Checksum error in received message - {0} of {1} tries", attempt, Retries + 1 );
           Log.Error( error, exception );
           this.RaiseRetryTransmission( exception, error, attempt );
         }
         catch (TimeoutException exception)
         {
           string error = string.Format( "Timeout error - {0} of {1} tries", attempt, Retries + 1 );
           Log.Error( error, exception );
           this.RaiseRetryTransmission( exception, error, attempt );
         }
         catch (WrongPackageCounterException exception)
         {
           string error = string.Format( "Wrong package counter error - {0} of {1} tries", attempt, Retries + 1 );
           Log.Error( error, exception );
           this.RaiseRetryTransmission( exception, error, attempt );
           // Buffered input is discarded so a stale or misaligned answer is not read as the reply
           // to the next attempt.
           this.DeviceConnection.FlushInputBuffer();
         }
         catch (MessageFormatException exception)
         {
           string error = string.Format( "Wrong message format error - {0} of {1} tries", attempt, Retries + 1 );
           Log.Error( error, exception );
           this.RaiseRetryTransmission( exception, error, attempt );
           this.DeviceConnection.FlushInputBuffer();
         }
       }

       // This is the final attempt, and any exception it throws is not caught here.
       this.SendRequest();
     }
   }

   /// <summary>
   /// Raises the retry Transmission event.
   /// </summary>
   /// <param name="exception">The exception.</param>
   /// <param name="error">The error.</param>
   /// <param name="attempts">The attempts.</param>
   private void RaiseRetryTransmission( Exception exception, string error, int attempts )
   {
     // The event is read once, so a handler removed on another thread after the check cannot
     // leave it null.
     RetryTransmissionEventHandler handler = this.RetryTransmission;
     if (handler != null)
     {
       handler( new RetryTransmissionEventArgs( exception, error, MessageTransmitter.Retries, attempts ) );
     }
   }

   /// <summary>
   /// Frees the allocated resources of the transmitter.
   /// </summary>
   public void Dispose()
   {
     if (Log.IsWarnEnabled)
     {
       Log.Warn( "MessageTransmitter is getting disposed." );
     }

     // After disposal IsConnected returns false, and Connect throws DeviceAccessException.
     this.DeviceConnection = null;
   }

   /// <summary>
   /// Sends a request over the device connection.
   /// </summary>
   private void SendRequest()
   {
     // The transmitter reconnects lazily, so a dropped connection is re-established on the next
     // send.
     if (!this.IsConnected)
     {
       this.Connect();
     }

     // The counter is advanced before the request is built, so the first request after
     // construction carries 1, not 0.
     this.IncreasePackageCounter();
     string request = this.Message.CreateRequest( this.PackageCounter );

     if (Log.IsDebugEnabled)
     {
       Log.DebugFormat( "Sending request {0} with maximum processing time {1}.", request, this.Message.MaximumProcessingTime );
     }

     // ReceiveResponse is passed as the callback, and its exceptions are the ones SendMessage
     // catches and retries.
     this.DeviceConnection.SendRequest( request, new DeviceResponseCallback( this.ReceiveResponse ), this.Message.MaximumProcessingTime );
   }

   /// <summary>
   /// Receives the response.
   /// </summary>
   /// <param name="response">The response.</param>
   /// <exception cref="DeviceAccessException">Thrown if no response was received or the device reported an error.</exception>
   /// <exception cref="TimeoutException">Thrown if the response reports a timeout.</exception>
   /// <exception cref="CommunicationErrorException">Thrown if the response contains an error</exception>
   /// <exception cref="MessageFormatException">Thrown if the parsing failed.</exception>
   /// <exception cref="ChecksumException">Thrown if the checksum of the message is broken.</exception>
   /// <exception cref="WrongUniqueIdException">Thrown if the response has a wrong unique id, i.e. it is not a valid response for the request.</exception>
   private void ReceiveResponse( IDeviceResponse response )
   {
     if (response == null)
     {
       throw new DeviceAccessException( "No Response received." );
     }

     if (Log.IsDebugEnabled)
     {
       Log.DebugFormat( "Received response {0}.", response.Message );
     }

     switch (response.Classification)
     {
       case ResponseClassification.Ok:
         // Parsing can throw format, checksum or counter exceptions, which trigger a retry; an
         // error reported by the device instead throws CommunicationErrorException, which is not
         // retried.
         this.Message.ParseResponse( response.Message );
         if (this.Message.ContainsError)
         {
           throw new CommunicationErrorException( this.Message.Error );
         }

         break;
       case ResponseClassification.Timeout:
         throw new TimeoutException( response.Message );
       case ResponseClassification.Error:
       default:
         throw new DeviceAccessException( response.Message );
     }
   }

   /// <summary>
   /// Increases the package counter by 1.
   /// </summary>
   private void IncreasePackageCounter()
   {
     // A byte increment wraps from 255 to 0.
     this.packageCounter++;
   }
 }
}
