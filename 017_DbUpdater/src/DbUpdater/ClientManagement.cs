/*
 * Keeps a process-wide registry of connected socket clients, with one xClientInfo per transport
 * resource, created when a connection opens and removed when it closes. The socket callbacks look
 * entries up by resource guid for incoming data and by entity guid for routing. Every access to
 * the shared list goes through SyncRoot.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using DbUpdater;

namespace DbUpdater
{
    class ClientManagement
    {
        public ClientManagement()
        {

        }
    }

    /// <summary>
    /// One record per socket connection. m_ResourceUID is fixed at creation, while m_EntityGuid,
    /// name and clientType keep their empty defaults until the client logs in, and m_ps carries
    /// partly received wire data between receives.
    /// </summary>
    public class xClientInfo
    {
        Logger m_log;

        public xClientInfo(System.Guid resource_, Logger log = null)
        {
            m_ResourceUID = resource_;
            m_log = log;
        }

        public xClientInfo(Logger log = null):this(System.Guid.Empty)
        {
        }

        public Guid        m_ResourceUID       = System.Guid.Empty;
        public Guid        m_EntityGuid        = System.Guid.Empty;
        public string      name                = String.Empty;
        public xWireParseState m_ps            = new xWireParseState();
        public kvKey       clientType          ;
        public int         facility {get;set;} 
    }

    public static class xClientDb
    {
        /// <summary>
        /// Guards m_clients, and code that iterates the list, such as broadcasting, must hold it
        /// for the whole loop.
        /// </summary>
        public static readonly object                        SyncRoot        = new object();
        public static prineTia.Connector.ServerSocket.ServerSocket    m_connector;
        public static List<xClientInfo>              m_clients       = new List<xClientInfo>();

        public static xClientInfo GetClientInfo(System.Guid guid_)
        {
            lock (SyncRoot)
            {
                // List.Find returns the first match or null, so callers must handle an unknown
                // guid.
                return m_clients.Find(itm => itm.m_EntityGuid == guid_);
            }
        }

        public static xClientInfo GetClientInfoByResource(System.Guid resource_)
        {
            lock (SyncRoot)
            {
                return m_clients.Find(itm => itm.m_ResourceUID == resource_);
            }
        }

        public static void Open(Guid resource_, Logger log_ = null)
        {
            lock (SyncRoot)
            {
                m_clients.Add(new xClientInfo(resource_, log_));
            }
        }

        public static void Close(Guid resource_)
        {
            xClientInfo clientInfo = xClientDb.GetClientInfoByResource(resource_); 

            if (clientInfo != null)
            {
                lock (xClientDb.SyncRoot)
                {
                    xClientDb.m_clients.Remove(clientInfo);
                }
            }
        }

        public static void Disconnect(Guid resource)
        {
            xClientInfo clientInfo = GetClientInfoByResource(resource);


            if (clientInfo != null)
            {
                lock (SyncRoot)
                {
                    m_connector.DisconnectResource(resource);
                }
            }
        }
    }

}
