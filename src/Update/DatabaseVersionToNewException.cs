/*
 * Signals that the stored database version is too new for this program. DatabaseUpdateBase throws
 * it when no update step targets that version or shares its major and minor numbers.
 */
namespace Rendazo.ApplicationModel.Update;

using Rendazo.ApplicationModel.Update.Objects;
using System;

/*
 * Exception für Datenbankversionen, die zu neu für diese Programmversion sind.
 */

[Serializable]
public class DatabaseVersionToNewException : Exception
{
	#region Construction

	public DatabaseVersionToNewException()
	{
	}

	public DatabaseVersionToNewException(string message)
		: base(message)
	{
	}

	public DatabaseVersionToNewException(string message, Exception ex)
		: base(message, ex)
	{
	}

	/// <summary>
	/// Serialization constructor that goes with the Serializable attribute.
	/// </summary>
	protected DatabaseVersionToNewException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext):base(serializationInfo,streamingContext)
	{
		
	}

	#endregion

}
