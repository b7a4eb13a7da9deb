namespace App
{
	class ByteCipher
	{
		const int _SECURITY_CONSTANT = 0x0F;				// Constant used to encrypt commands using SEC
		const int _NET_KEY = 0x0099;						// Constant used to encrypt commands using SEC
		const int bit2 = 0x0004;
		const int bit5 = 0x0020;

		// 💡 Function name:		Encrypt
		// 💡 Parameters	:    	data, length
		// 💡 Returns		:    	void
		// 📜 It encrypts the data to be transmitted  using the SEC algorithm (Security System) 
		public static void Encrypt(ref byte[] data, int length)
		{
			int index, firstByte = 0, offset, value = data.Length;

			for (index = 0; index < length; index++)							// Encrypt the data byte by byte, from byte 0 to n.
			{
				offset = (0xFF & (_SECURITY_CONSTANT - (30 * index)));
				value = data[index];
				value = value ^ _NET_KEY;
				value = SwapNibbles(value);
				value += offset;
				value &= 0xFF;
				value = SwapBits2And5(value);
				
				if(index == 0)
				{
					 firstByte = value;
				}
				else
				{
					value ^= firstByte;
				}

				data[index] = (byte)value;
			}
		}

		// 💡 Function name:		Decrypt
		// 💡 Parameters	:    	data, length
		// 💡 Returns		:    	void
		// 📜 It decrypts the data received using the SEC algorithm (Security System) 
		public static void Decrypt(ref byte[] data, int length)
		{
			int index, offset, firstByte, value;

			firstByte = data[0];

			for (index = 0; index < length; index++)							// Dectypt the data byte by byte, from byte 0 to n.
			{
				offset = (0xFF & (_SECURITY_CONSTANT - (30 * index)));
				value = data[index];

				if(index != 0)
				{
					value ^= firstByte;
				}

				value = SwapBits2And5(value);
				value -= offset;
				value &= 0xFF;
				value = SwapNibbles(value);
				value ^= _NET_KEY;

				data[index] = (byte)value;
			}
		}

		private static int SwapBits2And5(int input)
		{
			int hasBit2 = 0, hasBit5 = 0, result = input;

			if ((result & bit2) > 0)
			{
				hasBit2 = 1;
			}
			if ((result & bit5) > 0)
			{
				hasBit5 = 1;
			}

			if (hasBit2 == 1)
			{
				result |= bit5;
			}
			else
			{
				result &= ~bit5;
			}

			if (hasBit5 == 1)
			{
				result |= bit2;
			}
			else
			{
				result &= ~bit2;
			}

			return result;
		}
		
		private static int SwapNibbles(int input)
		{
			return ((input >> 4) & _SECURITY_CONSTANT) | ((input << 4) & 0xF0);
		}

	}
}
