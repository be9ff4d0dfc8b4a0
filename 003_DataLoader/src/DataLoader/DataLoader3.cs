/*
 * Exchanges requests with a version 3 data server over a socket, one connection per call: it packs
 * the callers' request records into one framed request, sends it, reads a counted reply header and
 * then that many records, matching each back to its request by ID. Because both fetch methods are
 * iterators, nothing is sent until enumeration starts, and results are yielded only after the
 * socket is disposed. Requests the server did not answer are yielded last as failed entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Net.Sockets;

using Version3;

namespace DataLoader
{
	sealed class DataLoader3 : DataLoaderBase
	{
		public override bool AuthenticationSupported
		{
			get { return false; }
		}


		internal DataLoader3(string host, int port)
			: base(host, port)
		{
			CurrentVersion = ServerVersion.V3;
		}


		public override string ToString()
		{
			return String.Format("{0}:{1}/V3", ServerHost, ServerPort);
		}


		/// <summary>
		/// Frame layout is int32 total length, ushort type, int32 record count, then the payload;
		/// the 10 counts those three header fields (4 + 2 + 4). The count is the payload length
		/// divided by the per-record size, so three records of size 20 give 60 payload bytes, count
		/// 3 and total 70.
		/// </summary>
		byte[] makeRequest(ServerRequestType rType, byte[] rData, int singleRequestLength)
		{
			return new byte[][]{
				BitConverter.GetBytes(10 + rData.Length),
				BitConverter.GetBytes((ushort)rType),
				BitConverter.GetBytes(rData.Length / singleRequestLength),
				rData}
			.Combine();
		}


		sealed class RHeader
		{
			internal readonly int MaxLength;
			internal readonly ServerRequestType RequestType;
			internal readonly int Count;

			/// <summary>
			/// Fields are read in the same order as the request frame; passing false skips the
			/// two-byte type field.
			/// </summary>
			internal RHeader(Socket sck, bool withRequestType = true)
			{
				MaxLength = sck.ReadInt32();

				if (withRequestType)
					RequestType = (ServerRequestType)(ushort)sck.ReadInt16();

				Count = sck.ReadInt32();
			}
		}


		public override IEnumerable<T> GetData<T>(IEnumerable<RequestData> devices, bool onlyHeaders,
			FileTotalInfoDelegate initResponse = null, FileProgressDelegate progress = null)
		{
			// ToDictionary throws if two requests share an ID.
			var byID = devices.ToDictionary(p => p.ID);
			var answers = new Dictionary<int, T>();

			using (var sck = getSocket())
			{
				var rData3 = makeRequest(
					onlyHeaders ? ServerRequestType.HeaderRequest : ServerRequestType.DataRequest,
					byID.Values.Select(p => p.Data).Combine(),
					Consts.REQUEST_SIZE
				);

				sck.Send(rData3);

				var rHeader = new RHeader(sck);
				// The reply may hold fewer records than were requested but never more; a negative
				// count means the header is malformed.
				if (rHeader.Count < 0 || rHeader.Count > byID.Count)
					throw new FormatException("Version3. header count = " + rHeader.Count.ToString());

				var ans = new List<T>(rHeader.Count);

				// All record headers arrive before any file bodies; byID throws if the server
				// returns an ID that was not requested.
				while (ans.Count < rHeader.Count)
				{
					sck.ReadInt32(); // RESPONSE_SIZE
					var rh = new T();
					rh.FromSocket(sck);
					byte[] flags = sck.ReadBytes(2); // новый файл, sbin
					RequestData request = byID[rh.ID];
					rh.Flags = flags[1] > 0 ? ServerFlags.IsSBIN : ServerFlags.OK;
					rh.Pass = request.Pass;
					rh.FromRequest = request;
					rh.Tag = request.Tag;
					ans.Add(rh);
				}

				// Each entry is the byte count still to transfer: for example, a server length of
				// 5000 and a client length of 2000 gives 3000.
				if (initResponse != null)
					initResponse(ans.ToDictionary(p => p.ID, p => p.ServerFileLength - p.ClientFileLength));

				// Bodies follow in the same order as the headers, each exactly as long as the
				// figure passed to initResponse.
				if (!onlyHeaders)
					foreach (var rh in ans)
					{
						(rh as ResponseData).Data = sck.ReadBytes(rh.ServerFileLength - rh.ClientFileLength, rh.FileName, progress, rh.ID, rh.Tag);
						InvokeDataArrived(rh as ResponseData);
					}

				answers = ans.ToDictionary(p => p.ID);
			}

			foreach (var p in answers)
				yield return p.Value;

			foreach (var failed in byID.Where(p => !answers.ContainsKey(p.Key)).Select(p => p.Value.Failed<T>()))
				yield return failed;
		}


		public override IEnumerable<ResponseLastPosition> GetLastPosition(IEnumerable<RequestLastPosition> devices)
		{
			var byID = devices.ToDictionary(p => p.ID);
			var answers = new Dictionary<int, ResponseLastPosition>();

			using (var sck = getSocket())
			{
				var rData3 = makeRequest(ServerRequestType.LastPosition, byID.Values.Select(p => p.Data).Combine(),
					RequestLastPosition.DATA_SIZE_3);

				sck.Send(rData3);

				var rHeader = new RHeader(sck);
				if (rHeader.Count < 0 || rHeader.Count > byID.Count)
					throw new FormatException("Version3. header count = " + rHeader.Count.ToString());

				// Answers are keyed by ID, so a repeated ID overwrites an earlier answer and the
				// loop keeps reading until enough distinct IDs have arrived.
				while (answers.Count < rHeader.Count)
				{
					var rp = new ResponseLastPosition(sck, DT_FROM);
					rp.FromRequest = byID[rp.ID];
					rp.IsSuccess = rp.Success;
					answers[rp.ID] = rp;
				}
			}

			foreach (var p in answers)
				yield return p.Value;

			foreach (var failed in byID.Where(p => !answers.ContainsKey(p.Key)).Select(p => p.Value.Failed()))
				yield return failed;
		}
	}
}
