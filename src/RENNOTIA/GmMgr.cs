/*
 * Module class that defines only a default constructor passing to the base.
 */
using System.Security.Cryptography;
using Configs;

namespace RENNOTIA
{
    public class GmMgr : IModule
    {
        public GmMgr()
            : base()
        {
        }
    }
}
