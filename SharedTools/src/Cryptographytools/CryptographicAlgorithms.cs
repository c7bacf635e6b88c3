namespace SharedTools.Cryptographytools
{
    /// <summary>
    /// There are serveral algorithms used to encrypt/decrypt files
    /// </summary>
    public enum CryptographicAlgorithms
    {
        DES ,
        RC2 ,
        Rijndael ,
        TripleDES 
    }
}
