/*
 * On Initialize, publishes the injected file system as the unique framework FileSystemService
 * component, replacing any earlier one.
 */
using Entitas;
using Gardaro.Framework.FileSystem;

public class RegisterFileSystemServiceSystem : IInitializeSystem
{
    private FrameworkContext context;
    private IFileSystem service;
    public RegisterFileSystemServiceSystem(Contexts contexts, IFileSystem service)
    {
        context = contexts.framework;
        this.service = service;
    }
    public void Initialize()
    {
        context.ReplaceFileSystemService(service);
    }
}
