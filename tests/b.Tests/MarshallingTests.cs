/*
 * Tests ManagedModule's conversions between native structs and managed types, on structs laid out
 * by hand in stack memory. Dates, GUID pairs, byte buffers, service bindings built from a URI plus
 * proxy settings, and a message holder are covered. Bytes are written at fixed offsets, so the
 * tests pin the struct layout the conversions read.
 */
using System;
using System.ServiceModel;
using System.Text;
using b;
using Xunit;

public unsafe class MarshallingTests
{
    [Fact]
    public void NativeDateBecomesUtcDateTime()
    {
        // The layout as used here: byte 0 is a flag, and the ints at offsets 8, 12 and 16 hold
        // hour, minute and second.
        byte* native = stackalloc byte[20];
        var date = (SyveNorDateTime*)native;
        // The all-zero date sets the first byte to 1, and a real date resets it to 0.
        ManagedModule.ConstructDateTime(date, 0, 0, 0);
        Assert.Equal(1, native[0]);
        ManagedModule.ConstructDateTime(date, 2020, 2, 15);
        Assert.Equal(0, native[0]);
        *(int*)(native + 8) = 13; *(int*)(native + 12) = 45; *(int*)(native + 16) = 30;

        byte* copy = stackalloc byte[20];
        // The copy is converted, not the original, so the copy constructor must carry over every
        // field, the time ints included.
        ManagedModule.ConstructDateTime((SyveNorDateTime*)copy, date);
        var result = ManagedModule.ToDateTime((SyveNorDateTime*)copy);
        Assert.Equal(new DateTime(2020, 2, 15, 13, 45, 30, DateTimeKind.Utc), result);
        Assert.Equal(DateTimeKind.Utc, result.Kind);
    }

    [Fact]
    public void NativeGuidsAndPublicationIdentifiersKeepTheirValues()
    {
        Guid database = Guid.NewGuid(), publication = Guid.NewGuid();
        byte* native = stackalloc byte[32];
        // The two GUIDs are written back to back in ToByteArray order. The contract struct is read
        // as database id first, then publication id.
        Copy(database.ToByteArray(), native); Copy(publication.ToByteArray(), native + 16);
        Assert.Equal(database, ManagedModule.ToGuid((_GUID*)native));
        Assert.Equal(publication, ManagedModule.ToManagedGuid((_GUID*)(native + 16)));

        var published = ManagedModule.ToPublishingContract((EPublicationIdentifierContract*)native);
        Assert.Equal(database, published.DatabaseId);
        Assert.Equal(publication, published.PublicationId);
        var uploaded = ManagedModule.ToUploadContract((EPublicationIdentifierContract*)native);
        Assert.Equal(database, uploaded.DatabaseId);
        Assert.Equal(publication, uploaded.PublicationId);
    }

    [Fact]
    public void ByteBuffersAreCopiedAndEmptyOnesAreNull()
    {
        byte[] data = { 1, 2, 3, 250 };
        fixed (byte* p = data)
        {
            Assert.Equal(data, ManagedModule.ToByteArray(p, (uint)data.Length));
            // A zero length gives null instead of an empty array.
            Assert.Null(ManagedModule.ToByteArray(p, 0));
        }
        // A null pointer gives null whatever the length.
        Assert.Null(ManagedModule.ToByteArray(null, 4));
    }

    [Fact]
    public void BindingFollowsTheSchemeAndTheProxySettings()
    {
        byte* proxy = stackalloc byte[32];
        // All-zero proxy settings mean no proxy, so the binding uses the default web proxy.
        for (int i = 0; i < 32; i++) proxy[i] = 0;
        var http = (BasicHttpBinding)ManagedModule.CreateBinding(new Uri("http://localhost/Publishing.svc"), (SyveNorDataDefaultProxy*)proxy);
        Assert.Equal(BasicHttpSecurityMode.None, http.Security.Mode);
        Assert.True(http.UseDefaultWebProxy);
        Assert.Equal(65536, http.MaxReceivedMessageSize);
        var https = (BasicHttpBinding)ManagedModule.CreateBinding(new Uri("https://localhost/Upload.svc"), (SyveNorDataDefaultProxy*)proxy);
        Assert.Equal(BasicHttpSecurityMode.Transport, https.Security.Mode);
        // Only the http and https schemes are accepted.
        Assert.Throws<ArgumentException>(() => ManagedModule.CreateBinding(new Uri("ftp://localhost/x"), (SyveNorDataDefaultProxy*)proxy));

        byte[] address = Encoding.ASCII.GetBytes("http://proxy.local:3128/\0");
        fixed (byte* a = address)
        {
            // Byte 0 turns the proxy on, offset 4 holds a pointer to a NUL-terminated ASCII
            // address, and byte 24 sets bypass-on-local; the asserts below check each one.
            proxy[0] = 1; *(byte**)(proxy + 4) = a; proxy[24] = 1;
            var proxied = (BasicHttpBinding)ManagedModule.CreateBinding(new Uri("https://localhost/Upload.svc"), (SyveNorDataDefaultProxy*)proxy);
            Assert.Equal(new Uri("http://proxy.local:3128/"), proxied.ProxyAddress);
            Assert.True(proxied.BypassProxyOnLocal);
            Assert.False(proxied.UseDefaultWebProxy);
            Assert.Equal(BasicHttpSecurityMode.None, ((BasicHttpBinding)ManagedModule.CreateBinding(new Uri("http://localhost/Publishing.svc"), (SyveNorDataDefaultProxy*)proxy)).Security.Mode);
            proxy[12] = 1;
            // With byte 12 set, an http URI moves from None to TransportCredentialOnly.
            Assert.Equal(BasicHttpSecurityMode.TransportCredentialOnly, ((BasicHttpBinding)ManagedModule.CreateBinding(new Uri("http://localhost/Publishing.svc"), (SyveNorDataDefaultProxy*)proxy)).Security.Mode);
        }
    }

    [Fact]
    public void MessageHolderKeepsTheMessageUntilDestroyed()
    {
        long holder = 0;
        // An 8-byte long serves as the holder's storage.
        var o = (MessageHolder*)&holder;
        ManagedModule.ConstructMessageHolder(o);
        Assert.Null(ManagedModule.GetHolderMessage(o));
        ManagedModule.SetHolderMessage(o, "The C++ module failed to load.\n");
        Assert.Equal("The C++ module failed to load.\n", ManagedModule.GetHolderMessage(o));
        ManagedModule.DestroyMessageHolder(o);
        // After destruction, the low 32 bits of the storage read zero.
        Assert.Equal(0, (int)holder);
    }

    /// <summary>
    /// A raw pointer has no array copy helper, so bytes are copied one by one and the target must
    /// have room for source.Length bytes.
    /// </summary>
    private static void Copy(byte[] source, byte* target)
    {
        for (int i = 0; i < source.Length; i++) target[i] = source[i];
    }
}
