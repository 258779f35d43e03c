/*
 * Exception that carries no message or data and is built only through its parameterless
 * constructor.
 */
using System;

namespace GarviDor.Core.Error
{
    /// <summary>
    /// アプリデータが参照できない場合に利用される。
    /// </summary>
    public class ValsatoLocalDiskException : Exception
    {
        public ValsatoLocalDiskException() { }

    }
}
