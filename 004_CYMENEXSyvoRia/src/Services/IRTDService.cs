/*
 * Declares an RTD client. It connects by prog id and server name, connects and disconnects topic
 * ids, returns data keyed by integer, sends a heartbeat, stops, and raises DataChanged.
 */
namespace CYMENEX.SyvoRia.Services {
	using System;
	using System.Collections.Generic;
	using CYMENEX.SyvoRia.Model;

	public interface IRTDService {
		bool Connect(string progId, string serverName);
		void Stop();
		bool Heartbeat();
		event EventHandler DataChanged;
		bool ConnectData(int topicId, object[] parameters);
		Dictionary<int, VariantValue> GetData();
		void DisconnectData(int topicId);
	}
}
