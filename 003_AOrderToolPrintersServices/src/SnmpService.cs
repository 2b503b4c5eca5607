/*
 * Speaks just enough SNMP v2c to fetch text values. Get encodes a GetRequest with
 * System.Formats.Asn1, sends it over a connected UdpClient, and decodes the matching Response into
 * an OID-to-text map. IsRalvirixPrinter asks for sysDescr and turns every outcome, including
 * timeouts and malformed replies, into a bool plus an error text, so its callers never see an
 * exception. GetPrinterInfo asks for serial number, model name and location in one request. Get is
 * static and uses only locals and Random.Shared, so the parallel search threads can call it at the
 * same time.
 */
using A_OrderTool.Printers.Services.Interfaces;
using A_OrderTool.Shared.Models;
using System.Formats.Asn1;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace A_OrderTool.Printers.Services
{
    /// <summary>
    /// Reads a device's SNMP values with one v2c GET (community "public", UDP port 161).
    /// </summary>
    public class SnmpService : ISnmpService
    {
        private const string SysDescr = "1.3.6.1.2.1.1.1.0";
        private const string SysLocation = "1.3.6.1.2.1.1.6.0";
        private const string SerialNumber = "1.3.6.1.2.1.43.5.1.1.17.1";
        private const string ModelName = "1.3.6.1.2.1.25.3.2.1.3.1";
        /// <summary>
        /// GetPrinterInfo always uses this timeout, whatever timeout its caller used for the
        /// printer check.
        /// </summary>
        private const int GetPrinterInfoTimeout = 2000;

        public bool IsRalvirixPrinter(string ip, int timeoutMilliseconds, out string error)
        {
            try
            {
                // Get puts every requested OID in the map up front, so this lookup never throws.
                // The value is null when the device sent no text for sysDescr.
                var description = Get(ip, timeoutMilliseconds, SysDescr)[SysDescr];
                if (description != null && description.Contains("Ralvirix", StringComparison.OrdinalIgnoreCase))
                {
                    error = string.Empty;
                    return true;
                }

                // Reached when the device answers with another description or with none; a null
                // description leaves the text after the colon empty.
                error = $"{ip} is no Ralvirix printer: {description}";
            }
            catch (SocketException ex) when (ex.SocketErrorCode == SocketError.TimedOut)
            {
                error = $"No SNMP answer from {ip} within {timeoutMilliseconds} ms";
            }
            catch (Exception ex)
            {
                error = $"SNMP request to {ip} failed: {ex.Message}";
            }

            return false;
        }

        public PrinterInfo GetPrinterInfo(string ip)
        {
            var info = new PrinterInfo();
            try
            {
                var values = Get(ip, GetPrinterInfoTimeout, SerialNumber, ModelName, SysLocation);
                info.SerialNumber = values[SerialNumber];
                info.ModelName = values[ModelName];
                info.Location = values[SysLocation];
            }
            catch (Exception)
            {
                // A device that does not answer leaves every value null.
            }

            return info;
        }

        /// <summary>
        /// Sends one GetRequest and returns each OID's text value, or null where the device has none.
        /// </summary>
        private static Dictionary<string, string?> Get(string ip, int timeoutMilliseconds, params string[] oids)
        {
            // Random.Shared can be used from the parallel search threads. The ID lets the receive
            // loop ignore any reply that does not belong to this request.
            var requestId = Random.Shared.Next(1, int.MaxValue);
            var writer = new AsnWriter(AsnEncodingRules.BER);
            using (writer.PushSequence())
            {
                writer.WriteInteger(1); // SNMP v2c
                writer.WriteOctetString(Encoding.ASCII.GetBytes("public"));
                // The context-specific constructed tag 0 is the SNMP GetRequest PDU.
                using (writer.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true)))
                {
                    writer.WriteInteger(requestId);
                    // Error status and error index are always 0 in a request.
                    writer.WriteInteger(0);
                    writer.WriteInteger(0);
                    using (writer.PushSequence())
                    {
                        foreach (var oid in oids)
                        {
                            using (writer.PushSequence())
                            {
                                writer.WriteObjectIdentifier(oid);
                                // Each variable binding carries a NULL value, because a GET sends
                                // no data.
                                writer.WriteNull();
                            }
                        }
                    }
                }
            }

            using var client = new UdpClient(AddressFamily.InterNetwork);
            client.Client.ReceiveTimeout = timeoutMilliseconds;
            // Connecting the UDP socket fixes the peer to port 161 of this address, so Receive
            // accepts datagrams only from it.
            client.Connect(IPAddress.Parse(ip), 161);
            client.Send(writer.Encode());

            // Pre-filled with null so that every requested OID has a key, even when the answer
            // leaves it out or is not text.
            var values = oids.ToDictionary(oid => oid, oid => (string?)null);
            while (true)
            {
                IPEndPoint? remote = null;
                // Each Receive waits up to timeoutMilliseconds anew and throws a SocketException
                // with TimedOut when nothing arrives.
                var message = new AsnReader(client.Receive(ref remote), AsnEncodingRules.BER).ReadSequence();
                // The version and community of the reply are read past without being checked.
                message.ReadInteger();
                message.ReadOctetString();
                // Tag 2 is the Response PDU; any other PDU type makes ReadSequence throw, which
                // ends the call with an exception.
                var pdu = message.ReadSequence(new Asn1Tag(TagClass.ContextSpecific, 2, true));
                if (pdu.ReadInteger() != requestId)
                {
                    // A reply with another request ID is dropped, and the loop waits for the next
                    // datagram.
                    continue;
                }

                // Error status and error index are skipped, so only the bindings decide the
                // result.
                pdu.ReadInteger();
                pdu.ReadInteger();
                var bindings = pdu.ReadSequence();
                while (bindings.HasData)
                {
                    var binding = bindings.ReadSequence();
                    var oid = binding.ReadObjectIdentifier();
                    // Only OCTET STRING values are decoded, as UTF-8. Any other value type leaves
                    // that OID's entry null.
                    if (binding.PeekTag().HasSameClassAndValue(Asn1Tag.PrimitiveOctetString))
                    {
                        values[oid] = Encoding.UTF8.GetString(binding.ReadOctetString());
                    }
                }

                // The first reply with the matching ID ends the loop.
                return values;
            }
        }
    }
}
