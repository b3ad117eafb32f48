/*
 * Labels for Redis uses with fixed values. ChatWeb jumps to 9, skipping 5–8.
 */
namespace InfraEstrutura.Redis
{
    public enum DBRedis
    {
        Bus = 0,
        ObjetoProcessado = 1,
        Historicos = 2,
        LinhasPainel = 3,
        UploadLogo = 4,
        ChatWeb = 9
    }
}
