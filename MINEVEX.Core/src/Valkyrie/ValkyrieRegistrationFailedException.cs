using Valkyrie.WebApiProvider.Contracts;

namespace MINEVEX.Core.Valkyrie
{
    /// <summary>
    /// Covers cases when server responds with error during registration operation
    /// </summary>
    public class ValkyrieRegistrationFailedException : System.Exception
    {
        /// <summary>
        /// Actual response of the server
        /// </summary>
        public RegisterWithResponse Response { get; private set; }

        /// <summary>
        /// <para>The Message property.</para>
        /// </summary>
        public override string Message
        {
            get
            {
                // A missing response or return code 0 is reported as a connection failure rather
                // than a server error text.
                if ((Response == null) || (Response.ReturnCode == 0))
                {
                    return "Could not connect to Valkyrie Server.";
                }
                return Response.ResultDescription;
            }
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="response">The Server error</param>
        public ValkyrieRegistrationFailedException(RegisterWithResponse response)
        {
            Response = response;
        }
    }
}
