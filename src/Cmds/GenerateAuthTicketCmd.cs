/*
 * Takes a user id at construction and, on Execute, builds a ticket string with
 * AuthenticationTicket.GenerateTicketString, prints it, then waits for Enter before returning.
 */
using Ctrip.Mobile.Services.Restful.Common.Security;
using System;

namespace Ctrip.Mobile.ServiceTool.Cmds
{
    class GenerateAuthTicketCmd : ICmd
    {
        private string _uid;

        public GenerateAuthTicketCmd(string uid)
        {
            // Both null and empty ids are rejected as ArgumentNullException.
            if (String.IsNullOrEmpty(uid))
            {
                throw new ArgumentNullException("uid");
            }
            _uid = uid;
        }

        public void Execute()
        {
            string authString = AuthenticationTicket.GenerateTicketString(_uid);
            Console.WriteLine("ticket: {0}", authString);
            Console.ReadLine();
        }
    }
}
