// Part of the stand-in for the central server: keeps records in memory by type, then key, as
// the ObjectEncoder text they came in, and answers each action with ObjectEncoder text.
using System;
using System.Collections.Generic;
using System.Linq;
using MELDADEX.APP.Common;
using MELDADEX.APP.Service.Shared;
using Newtonsoft.Json.Linq;

namespace CentralServer
{
    public class RecordStore
    {
        private readonly Dictionary<string, Dictionary<string, string>> _records = new Dictionary<string, Dictionary<string, string>>();
        private int _next;

        public string Execute(ServiceRequest request)
        {
            lock (_records)
            {
                if (!_records.TryGetValue(request.Type, out var records))
                    _records[request.Type] = records = new Dictionary<string, string>();

                switch (request.Action)
                {
                    case 1:
                        var query = request.Query == null ? new JObject() : JObject.Parse(request.Query);
                        var found = records.Values.Select(JObject.Parse).Where(r => Matches(query, r)).ToList<object>();
                        return ObjectEncoder.Serialize(found);
                    case 2:
                        if (request.Key != null && records.TryGetValue(request.Key, out var record))
                            return record;
                        return Error($"No {request.Type} record under key '{request.Key}'.");
                    case 3:
                    case 4:
                        if (request.Record == null)
                            return Error($"No {request.Type} record to post.");
                        records[request.Key ?? NextKey(records)] = request.Record;
                        return request.Record;
                    default:
                        return Error($"Unknown action {request.Action}.");
                }
            }
        }

        /// <summary>
        /// Query by example: every non-null property of the query has the same value in the record.
        /// </summary>
        private static bool Matches(JObject query, JObject record)
        {
            return query.Properties().All(p => p.Name == "$type" || p.Value.Type == JTokenType.Null || JToken.DeepEquals(p.Value, record[p.Name]));
        }

        /// <summary>
        /// The next number that no record of the type is kept under yet.
        /// </summary>
        private string NextKey(Dictionary<string, string> records)
        {
            string key;

            do
                key = (++_next).ToString();
            while (records.ContainsKey(key));

            return key;
        }

        private static string Error(string message)
        {
            return ObjectEncoder.Serialize(new Exception(message));
        }
    }
}
