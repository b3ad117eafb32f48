namespace Aplicacao.Geral.Enumeradores.Filtro
{
    /// <summary>
    /// Colunas do grid de setores e rotas que podem ser filtradas; o nome de cada membro é o nome
    /// do item do filtro.
    /// </summary>
    public enum TipoFiltroSetoresRotas
    {
        MacroSetor,
        Setor,
        Descricao,
        Rota,
        QtdPacmans,
        KmTotal,
        KmColeta,
        KmDeslocamento,
        KmManual,
        EficienciaSetor,
        EficienciaOperacao,
        Etapa,
        DataAtivacao,
        Status
    }
}
