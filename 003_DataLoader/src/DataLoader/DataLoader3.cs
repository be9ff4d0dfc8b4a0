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


		byte[] makeRequest(ServerRequestType rType, byte[] rData, int singleRequestLength)
		{
			return new byte[][]{
				BitConverter.GetBytes(10 + rData.Length),
				BitConverter.GetBytes((ushort)rType),
				BitConverter.GetBytes(rData.Length / singleRequestLength),
				rData}
			.Combine();
		}


		static MemoryStream receiveBlock(Socket sck, int length)
		{
			if (length < 0)
				throw new FormatException("block length = " + length.ToString());

			var ms = new MemoryStream();
			var chunk = new byte[Math.Min(length, 65536)];

			while (ms.Length < length)
			{
				int want = (int)Math.Min(chunk.Length, length - ms.Length);
				int got = sck.ReadBytes(new ArraySegment<byte>(chunk, 0, want));
				if (got <= 0)
					break;
				ms.Write(chunk, 0, got);
			}

			ms.Capacity = (int)ms.Length;
			ms.Position = 0;
			return ms;
		}


		sealed class RHeader
		{
			internal readonly int MaxLength;
			internal readonly ServerRequestType RequestType;
			internal readonly int Count;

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
			var byID = devices.ToDictionary(p => (int)p.ID);
			var answers = new Dictionary<int, T>();
			Dictionary<int, T> recieved = new Dictionary<int, T>();

			using (var sck = GetConnection())
			{
				var rData3 = makeRequest(
					onlyHeaders ? ServerRequestType.GetHeaders : ServerRequestType.GetFiles,
					byID.Values.Select(p => p.Data).Combine(),
					onlyHeaders ? RequestHeader.SIZEOF : RequestData.SIZEOF
				);

				sck.Send(rData3);

				var rHeader = new RHeader(sck, false);
				if (rHeader.Count < 0 || rHeader.Count > byID.Count)
					throw new FormatException("Version3. header count = " + rHeader.Count.ToString());

				var ans = new List<T>(rHeader.Count);

				int maxLength = rHeader.MaxLength;
				int resultLength = 0;

				while (ans.Count < rHeader.Count)
				{
					var rh = ResponseDataHeader.CreateFrom<T>(sck);
					RequestData request = byID[rh.ID];

					if (request.PassportAndOneID != rh.PassportAndOneID)
						throw new FormatException("Version3. rh.PassportAndOneID != cHeader.PassportAndOneID");

					resultLength += rh.ServerFileLength;

					rh.SetMBI(request.MBI);
					ans.Add(rh);

					if (initResponse != null)
						initResponse((int)request.ID, rh.FullFileLength);
				}

				answers = ans.ToDictionary(p => p.ID);

				if (onlyHeaders)
					recieved = answers;

				var total = ans.Sum(r => Math.Max(r.ServerFileLength - r.ClientFileLength, 0));

				int currentLength = 0;

				while (!onlyHeaders)
				{
					while (sck.Available <= 0)
						System.Threading.Thread.Sleep(1);

					var respHeader = new RHeader(sck);
					currentLength += respHeader.MaxLength;

					if (respHeader.Count < 0 || respHeader.Count > int.MaxValue / ResponseDataHeader.SIZEOF<T>())
						throw new FormatException("Version3. header count = " + respHeader.Count.ToString());

					var cHeaders = new List<T>();

					int headersSize = ResponseDataHeader.SIZEOF<T>() * respHeader.Count;

					//============= Быстрое чтение заголовков ===================
					byte[] headersBuffer;
					int recvHdrBytes;
					using (var hms = receiveBlock(sck, headersSize))
					{
						headersBuffer = hms.GetBuffer();
						recvHdrBytes = (int)hms.Length;
					}

					if (recvHdrBytes != headersSize)
						throw new FormatException("data DH1 = " + recvHdrBytes.ToString());

					while (cHeaders.Count < respHeader.Count)
						cHeaders.Add(ResponseDataHeader.CreateFromByteArray<T>(headersBuffer,
							ResponseDataHeader.SIZEOF<T>() * cHeaders.Count
						));
					//-----------------------------------------------------------

					int read = 0;
					foreach (var header in cHeaders)
					{
						var response = answers[header.ID];

						int pos = header.ClientFileLength * LocalFileSystem.DataFile<T>.DataItemSIZEOF;

						int size = header.DataBlockLength;

						if ((pos != 0) && (header.ClientFileLength != 0))
							throw new ArgumentOutOfRangeException("callback version3");

						using (var ms = receiveBlock(sck, size))
						{
							response.ApplyStreamData<T>(ms);
						}

						if (response.FullFileLength == response.ClientFileLength + response.ServerFileLength)
							recieved.Add(header.ID, response);

						read += response.ServerFileLength;
					}

					if (progress != null)
						progress(read, maxLength - resultLength, respHeader.MaxLength - read, currentLength, maxLength);

					if (currentLength >= maxLength)
						break;
				}
			}

			foreach (var p in recieved)
				yield return p.Value;

			foreach (var failed in byID.Where(p => !answers.ContainsKey(p.Key)).Select(p => p.Value.Failed<T>()))
				yield return failed;
		}


		public override IEnumerable<ResponseLastPosition> GetLastPosition(IEnumerable<RequestLastPosition> devices)
		{
			var byID = devices.ToDictionary(p => (int)p.ID);
			var answers = new Dictionary<int, ResponseLastPosition>();
			Dictionary<int, ResponseLastPosition> recieved = new Dictionary<int, ResponseLastPosition>();

			using (var sck = GetConnection())
			{
				var rData3 = makeRequest(ServerRequestType.GetLastPositions, byID.Values.Select(p => p.Data).Combine(),
					RequestLastPosition.SIZEOF);

				sck.Send(rData3);

				var rHeader = new RHeader(sck, false);
				if (rHeader.Count < 0 || rHeader.Count > byID.Count)
					throw new FormatException("Version3. header count = " + rHeader.Count.ToString());

				var ans = new List<ResponseLastPosition>(rHeader.Count);

				while (ans.Count < rHeader.Count)
					ans.Add(ResponseLastPosition.CreateFrom(sck));

				answers = ans.ToDictionary(p => p.ID);

				while (true)
				{
					while (sck.Available <= 0)
						System.Threading.Thread.Sleep(1);

					var respHeader = new RHeader(sck);

					var cHeaders = new List<ResponseLastPosition>();

					while (cHeaders.Count < respHeader.Count)
						cHeaders.Add(ResponseLastPosition.CreateFrom(sck));

					foreach (var header in cHeaders)
					{
						var response = answers[header.ID];

						if (response.ApplyLastPositionData(header))
							recieved.Add(header.ID, response);
					}

					break;
				}
			}

			foreach (var p in recieved)
				yield return p.Value;

			foreach (var failed in byID.Where(p => !answers.ContainsKey(p.Key)).Select(p => p.Value.Failed()))
				yield return failed;
		}
	}
}
