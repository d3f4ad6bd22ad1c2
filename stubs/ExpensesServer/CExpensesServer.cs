// Stand-in for the desktop server of the Exchange job, built on the library's own server mode
// (TCPFileTransfer.FileClientServer.listen). For each connection it reads the client's CAuthorize
// and CExportOperations; with the right user and password it adds the received products to the
// product tree of DATAFILE, appends the received transactions and incomes to
// received_operations.xml beside it, and answers with the grown CExpensesInitialData and a
// successful COperationResponse; otherwise it answers only a failed COperationResponse.
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using MobileCommonClasses;
using MobileExchangeSchemat;

namespace ExpensesServer
{
    public class CExpensesServer
    {
        private TCPFileTransfer.FileClientServer m_server = new TCPFileTransfer.FileClientServer();
        private string m_data_file;
        private string m_user;
        private string m_password;
        private uint m_connection;
        private bool m_authorized;

        public CExpensesServer(string _data_file, string _user, string _password)
        {
            m_data_file = Path.GetFullPath(_data_file);
            m_user = _user;
            m_password = _password;
        }

        public string ReceivedOperationsFile
        {
            get { return Path.Combine(Path.GetDirectoryName(m_data_file), "received_operations.xml"); }
        }

        public bool start(int _port)
        {
            m_server.EventClientConnected = _clientConnected;
            m_server.EventFileReceived = _fileReceived;
            return m_server.listen(_port);
        }

        public void stop()
        {
            m_server.stop();
        }

        private void _clientConnected(uint _connectionid, EndPoint _e)
        {
            m_connection = _connectionid;
            m_authorized = false;
            Console.WriteLine("Connection {0} from {1}", _connectionid, _e);
        }

        private void _fileReceived(MemoryStream _ms)
        {
            try
            {
                CAuthorize auth = _read<CAuthorize>(_ms);
                if (auth != null)
                {
                    m_authorized = auth.m_username == m_user && auth.m_password == m_password;
                    Console.WriteLine("Authorization of user '{0}': {1}", auth.m_username, m_authorized ? "accepted" : "refused");
                    return;
                }

                CExportOperations ops = _read<CExportOperations>(_ms);
                if (ops == null)
                {
                    Console.WriteLine("Received a file of {0} bytes that is no exchange file.", _ms.Length);
                    return;
                }
                Console.WriteLine("Received operations: {0} new products, {1} transactions, {2} incomes",
                    ops.m_added_categories.Count, ops.m_added_transactions.Count, ops.m_incomes.Count);

                COperationResponse resp = new COperationResponse();
                if (m_authorized)
                {
                    _sendFile(_store(ops));
                    resp.m_success = true;
                }
                else
                {
                    resp.m_error_info = "Wrong user or password.";
                }
                _sendFile(resp);
            }
            catch (Exception err)
            {
                Console.WriteLine("Exchange failed: {0}", err.Message);
            }
            m_server.closeConnection(m_connection);
        }

        private CExpensesInitialData _store(CExportOperations _ops)
        {
            CExportOperations received = new CExportOperations();
            if (File.Exists(ReceivedOperationsFile))
            {
                received = CSerializer<CExportOperations>.load(ReceivedOperationsFile);
            }
            received.m_added_transactions.AddRange(_ops.m_added_transactions);
            received.m_incomes.AddRange(_ops.m_incomes);
            CSerializer<CExportOperations>.save(received, ReceivedOperationsFile);

            CExpensesInitialData data = CSerializer<CExpensesInitialData>.load(m_data_file);
            data.ExportCategories.m_categories.AddRange(_ops.m_added_categories);
            CSerializer<CExpensesInitialData>.save(data, m_data_file);
            Console.WriteLine("Saved {0}; sending its {1} products.", m_data_file, data.ExportCategories.m_categories.Count);
            return data;
        }

        private void _sendFile<T>(T _obj) where T : class
        {
            using (MemoryStream ms = new MemoryStream())
            {
                CSerializer<T>.save(_obj, ms);
                m_server.sendFile(ms.ToArray());
            }
        }

        private static T _read<T>(MemoryStream _ms) where T : class
        {
            _ms.Seek(0, SeekOrigin.Begin);
            if (!new XmlSerializer(typeof(T)).CanDeserialize(XmlReader.Create(_ms)))
            {
                return null;
            }
            return CSerializer<T>.load(_ms);
        }
    }
}
