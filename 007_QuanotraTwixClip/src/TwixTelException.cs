using System;
using System.Runtime.Serialization;

namespace Quanotra.TwixClip
{
	/// <summary>
	/// TwixTel exceptions are thrown when the TwixTel software encounters an internal error.
	/// </summary>
	[Serializable]
	public sealed class TwixTelException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the TwixTelException class.
		/// </summary>
		public TwixTelException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the TwixTelException class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public TwixTelException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the TwixTelException class with a specified error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
		public TwixTelException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// This function takes an error code and creates an exception with a generic error message containing the error code.
		/// </summary>
		/// <param name="errorCode">The error code number which will be put into the message</param>
		/// <returns>The exception with the generic message and the error code</returns>
		public static TwixTelException CreateTwixTelException(int errorCode)
		{
			// Every native error code maps to the same message form, e.g. code 7 gives "Generic
			// error 7". Callers must read the code from the message text.
			return new TwixTelException("Generic error " + errorCode);
		}

		/// <summary>
		/// Initializes a new instance of the TwixTelException class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		/// <exception cref="System.ArgumentNullException">The info parameter is null.</exception>
		/// <exception cref="System.Runtime.Serialization.SerializationException">The class name is null or System.Exception.HResult is zero (0).</exception>
		private TwixTelException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// When overridden in a derived class, sets the SerializationInfo with information about the exception.
		/// </summary>
		/// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
		/// <exception cref="System.ArgumentNullException">The info parameter is a null reference (Nothing in Visual Basic).</exception>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The class adds no fields of its own, so the base data is all that has to be written.
			// Any field added later must be stored here and restored in the private serialization
			// constructor.
			base.GetObjectData(info, context);
		}
	}
}
