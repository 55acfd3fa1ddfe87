// Stand-in for the Unity engine's WWWForm: fields to POST, as an url-encoded body, or a
// multipart/form-data one once a file has been added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        private readonly List<string> names = new List<string>();
        private readonly List<byte[]> values = new List<byte[]>();
        private readonly List<string> fileNames = new List<string>();
        private readonly List<string> types = new List<string>();
        private readonly string boundary = "----UnityFormBoundary" + Guid.NewGuid().ToString("N").Substring(0, 16);
        private bool multipart;

        public void AddField(string fieldName, string value)
        {
            names.Add(fieldName);
            values.Add(Encoding.UTF8.GetBytes(value ?? ""));
            fileNames.Add(null);
            types.Add("text/plain; charset=\"utf-8\"");
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            multipart = true;
            names.Add(fieldName);
            values.Add(contents);
            fileNames.Add(fileName ?? fieldName + ".dat");
            types.Add(mimeType ?? "application/octet-stream");
        }

        public Hashtable headers
        {
            get
            {
                var h = new Hashtable();
                h["Content-Type"] = multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                var body = new MemoryStream();
                if (!multipart)
                {
                    for (int i = 0; i < names.Count; i++)
                    {
                        // Uri.EscapeDataString writes a space as %20, where Unity's own form
                        // encoding writes it as a plus sign.
                        string pair = (i > 0 ? "&" : "") + Uri.EscapeDataString(names[i]) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(values[i]));
                        byte[] b = Encoding.ASCII.GetBytes(pair);
                        body.Write(b, 0, b.Length);
                    }
                    return body.ToArray();
                }
                for (int i = 0; i < names.Count; i++)
                {
                    var head = new StringBuilder();
                    head.Append("--").Append(boundary).Append("\r\n");
                    head.Append("Content-Disposition: form-data; name=\"").Append(names[i]).Append('"');
                    if (fileNames[i] != null) head.Append("; filename=\"").Append(fileNames[i]).Append('"');
                    head.Append("\r\nContent-Type: ").Append(types[i]).Append("\r\n\r\n");
                    byte[] hb = Encoding.UTF8.GetBytes(head.ToString());
                    body.Write(hb, 0, hb.Length);
                    body.Write(values[i], 0, values[i].Length);
                    body.Write(new byte[] { 13, 10 }, 0, 2);
                }
                byte[] end = Encoding.ASCII.GetBytes("--" + boundary + "--\r\n");
                body.Write(end, 0, end.Length);
                return body.ToArray();
            }
        }
    }
}
