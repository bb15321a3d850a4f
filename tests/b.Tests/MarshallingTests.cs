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
        byte* native = stackalloc byte[20];
        var date = (SyveNorDateTime*)native;
        Module1.ConstructDateTime(date, 0, 0, 0);
        Assert.Equal(1, native[0]);
        Module1.ConstructDateTime(date, 2020, 2, 15);
        Assert.Equal(0, native[0]);
        *(int*)(native + 8) = 13; *(int*)(native + 12) = 45; *(int*)(native + 16) = 30;

        byte* copy = stackalloc byte[20];
        Module1.ConstructDateTime((SyveNorDateTime*)copy, date);
        var result = Module1.ToDateTime((SyveNorDateTime*)copy);
        Assert.Equal(new DateTime(2020, 2, 15, 13, 45, 30, DateTimeKind.Utc), result);
        Assert.Equal(DateTimeKind.Utc, result.Kind);
    }

    [Fact]
    public void NativeGuidsAndPublicationIdentifiersKeepTheirValues()
    {
        Guid database = Guid.NewGuid(), publication = Guid.NewGuid();
        byte* native = stackalloc byte[32];
        Copy(database.ToByteArray(), native); Copy(publication.ToByteArray(), native + 16);
        Assert.Equal(database, Module1.ToGuid((_GUID*)native));
        Assert.Equal(publication, Module1.ToManagedGuid((_GUID*)(native + 16)));

        var published = Module1.ToPublishingContract((EPublicationIdentifierContract*)native);
        Assert.Equal(database, published.DatabaseId);
        Assert.Equal(publication, published.PublicationId);
        var uploaded = Module1.ToUploadContract((EPublicationIdentifierContract*)native);
        Assert.Equal(database, uploaded.DatabaseId);
        Assert.Equal(publication, uploaded.PublicationId);
    }

    [Fact]
    public void ByteBuffersAreCopiedAndEmptyOnesAreNull()
    {
        byte[] data = { 1, 2, 3, 250 };
        fixed (byte* p = data)
        {
            Assert.Equal(data, Module1.ToByteArray(p, (uint)data.Length));
            Assert.Null(Module1.ToByteArray(p, 0));
        }
        Assert.Null(Module1.ToByteArray(null, 4));
    }

    [Fact]
    public void BindingFollowsTheSchemeAndTheProxySettings()
    {
        byte* proxy = stackalloc byte[32];
        for (int i = 0; i < 32; i++) proxy[i] = 0;
        var http = (BasicHttpBinding)Module1.CreateBinding(new Uri("http://localhost/Publishing.svc"), (SyveNorDataDefaultProxy*)proxy);
        Assert.Equal(BasicHttpSecurityMode.None, http.Security.Mode);
        Assert.True(http.UseDefaultWebProxy);
        Assert.Equal(65536, http.MaxReceivedMessageSize);
        var https = (BasicHttpBinding)Module1.CreateBinding(new Uri("https://localhost/Upload.svc"), (SyveNorDataDefaultProxy*)proxy);
        Assert.Equal(BasicHttpSecurityMode.Transport, https.Security.Mode);
        Assert.Throws<ArgumentException>(() => Module1.CreateBinding(new Uri("ftp://localhost/x"), (SyveNorDataDefaultProxy*)proxy));

        byte[] address = Encoding.ASCII.GetBytes("http://proxy.local:3128/\0");
        fixed (byte* a = address)
        {
            proxy[0] = 1; *(byte**)(proxy + 4) = a; proxy[24] = 1;
            var proxied = (BasicHttpBinding)Module1.CreateBinding(new Uri("https://localhost/Upload.svc"), (SyveNorDataDefaultProxy*)proxy);
            Assert.Equal(new Uri("http://proxy.local:3128/"), proxied.ProxyAddress);
            Assert.True(proxied.BypassProxyOnLocal);
            Assert.False(proxied.UseDefaultWebProxy);
            Assert.Equal(BasicHttpSecurityMode.None, ((BasicHttpBinding)Module1.CreateBinding(new Uri("http://localhost/Publishing.svc"), (SyveNorDataDefaultProxy*)proxy)).Security.Mode);
            proxy[12] = 1;
            Assert.Equal(BasicHttpSecurityMode.TransportCredentialOnly, ((BasicHttpBinding)Module1.CreateBinding(new Uri("http://localhost/Publishing.svc"), (SyveNorDataDefaultProxy*)proxy)).Security.Mode);
        }
    }

    [Fact]
    public void MessageHolderKeepsTheMessageUntilDestroyed()
    {
        long holder = 0;
        var o = (MessageHolder*)&holder;
        Module1.ConstructMessageHolder(o);
        Assert.Null(Module1.GetHolderMessage(o));
        Module1.SetHolderMessage(o, "The C++ module failed to load.\n");
        Assert.Equal("The C++ module failed to load.\n", Module1.GetHolderMessage(o));
        Module1.DestroyMessageHolder(o);
        Assert.Equal(0, (int)holder);
    }

    private static void Copy(byte[] source, byte* target)
    {
        for (int i = 0; i < source.Length; i++) target[i] = source[i];
    }
}
