/*
 * Holds company and user identifiers, nested as id in outgoing objects.
 */
using System;

namespace SeeConnector.Company
{
    public class company
    {
        public String idCompany;
        public String idUser;
        public String stringOf;
    }
}
