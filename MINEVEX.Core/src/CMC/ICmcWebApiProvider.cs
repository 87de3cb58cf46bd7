/*
 * Declares CMC web API access: get or set the base URI, and send general info with credentials.
 */
using System;
using System.Net;

namespace MINEVEX.Core.CMC
{
    public interface ICmcWebApiProvider
    {
        Uri GetBaseUri();
        void SetBaseUri(Uri uri);
        void SendData(IGeneralInfo request, ICredentials networkCredential);
    }
}
