/*
 * Keeps one received string with its reason for rejection and local receive time, and shows that
 * reason as a small table for binding. The constructor takes the payload as everything after the
 * first 34 characters and also builds a TelemetryPacket from the full string. ToDataView makes two
 * text columns with one row per index below nofmembers, filled by GetStatusText and GetBadReason.
 */
using System;
using System.Data;
using App.Strings;

namespace App
{
    public class PacketRecord
    {

        public TelemetryPacket TMpacket;
        public string PayloadMessage;
        public string Timestamp;
        public string WhyisBad;

        public PacketRecord(string underlyingBuffer, string why_is_bad)
        {
            // A string shorter than 34 characters throws ArgumentOutOfRangeException; exactly 34
            // gives an empty payload.
            PayloadMessage = underlyingBuffer.Substring(34);
            TMpacket = new TelemetryPacket(underlyingBuffer);
            Timestamp = DateTime.Now.ToLongTimeString();
            WhyisBad = why_is_bad;
        }
        public string GetStatusText(int i)
        {
            switch (i)
            {
                case 0:
                    return StringDecoder.GetString100();
                default:
                    return StringDecoder.GetString101();
            }
        }
        public string GetBadReason(int i)
        {
            switch (i)
            {
                case 0:
                    return WhyisBad;
                default:
                    return StringDecoder.GetString101();
            }
        }

        public DataView ToDataView()
        {
            DataTable table = new DataTable();
            DataColumn column;
            DataRow row;
            column = new DataColumn();
            column.DataType = System.Type.GetType(StringDecoder.GetString102());
            column.ColumnName = StringDecoder.GetString103();
            table.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType(StringDecoder.GetString102());
            column.ColumnName = StringDecoder.GetString104();
            table.Columns.Add(column);
            // Row i gets GetStatusText(i) and GetBadReason(i); only row 0 shows WhyisBad, and any
            // later row gets the default text in both columns.
            for (int i = 0; i < nofmembers; i++)
            {
                row = table.NewRow();
                row[StringDecoder.GetString103()] = GetStatusText(i);
                row[StringDecoder.GetString104()] = GetBadReason(i);
                table.Rows.Add(row);
            }
            return new DataView(table);
        }

        /// <summary>
        /// Static and public, so changing it changes the row count of every record's view.
        /// </summary>
        public static int nofmembers = 1;
    }
}
