/*
 * Takes an authentication ticket string at construction and, on Execute, parses it with
 * AuthenticationTicket.FromTicketString, prints the user id it holds, then waits for a key press
 * before returning.
 */
using Ctrip.Mobile.Services.Restful.Common.Security;
using System;

namespace Ctrip.Mobile.ServiceTool.Cmds
{
    class DecryptAuthTicketCmd : ICmd
    {
        private string _ticket;

        public DecryptAuthTicketCmd(string ticket)
        {
            if (String.IsNullOrEmpty(ticket))
            {
                throw new ArgumentNullException("ticket");
            }

            _ticket = ticket;
        }

        public void Execute()
        {
            string uid = AuthenticationTicket.FromTicketString(_ticket).UserId;
            Console.WriteLine("uid: {0}", uid);
            Console.ReadKey();
        }
    }
}
