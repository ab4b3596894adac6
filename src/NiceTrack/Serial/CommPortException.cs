/*
 * Exception type that only forwards its description to Exception as the message.
 */
using System;

namespace NiceTrack.Serial
{
	public class CommPortException : Exception
	{	
        public CommPortException(string desc):base(desc)
        {
        }
	}
}
