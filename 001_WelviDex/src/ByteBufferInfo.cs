/*
 * Immutable value holding a byte array, the index where its data starts (Position), the number of
 * bytes used (Offset, a count rather than an index) and the array's total length.
 */
using System;
using AER;
using Google.FlatBuffers;
using WelviDex.Results;
using UnityEngine;

public struct ByteBufferInfo
{
    private readonly byte[] buffer;
    private readonly int length;
    private readonly int position;
    private readonly int offset;

    public ByteBufferInfo(byte[] buffer, int position, int offset, int length)
    {
        this.buffer = buffer;
        this.position = position;
        this.offset = offset;
        this.length = length;
    }

    public byte[] Buffer
    {
        get { return buffer; }
    }

    public int Position
    {
        get { return position; }
    }

    public int Offset
    {
        get { return offset; }
    }

    public int Length
    {
        get { return length; }
    }
}
