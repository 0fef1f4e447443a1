/*
 * Builds use-case objects for the setup application, extending the shared factory with a second
 * type table. When a requested use-case type is listed in that table, the factory first builds the
 * mapped business-logic use case through the base factory. It then constructs the requested type
 * from both the caller's object and that built instance. Unlisted types go straight to the base
 * factory. Cleanup first terminates the stored use cases that are not IUSetupMyPreparationUseCase,
 * then the first one that is, then cleans up StorageFactory and empties the list, so the
 * preparation use case is terminated after all the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.AppModel.Factories;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.USetup.AppModel.Factories
{
    /// <summary>
    /// USetup UseCaseを生成し、格納するクラス
    /// </summary>
    public class USetupUseCaseFactory : AppUseCaseFactory
    {
        /// <summary>反論理ユースケースのインスタンスを生成するため、引数にとるビジネスロジックのUseCaseの型を管理する辞書</summary>
        private readonly IReadOnlyDictionary<Type, Type> baseMsUseCaseTypeDictionary;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="useCaseTypeDictionary">UseCaseインスタンス生成の際に必要な型の情報</param>
        /// <param name="baseMsUseCaseTypeDictionary">反論理で保持するビジネスロジックのUseCaseのインスタス生成型辞書</param>
        /// <param name="useCaseServiceTypeDictionary">UseCaseが持つServiceインスタンス生成の際に必要な型の情報</param>
        /// <param name="serviceDllWrapperTypeDictionary">ServiceがDllWrapperインスタンス生成の際に必要な型の情報</param>
        /// <param name="dllWrapperArgsDictionary">Serviceが持つDllWrapperがインスタンス生成の際に必要な引数</param>
        public USetupUseCaseFactory(IReadOnlyDictionary<Type, Type> useCaseTypeDictionary,
            IReadOnlyDictionary<Type, Type> baseMsUseCaseTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> useCaseServiceTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> serviceDllWrapperTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<object>> dllWrapperArgsDictionary)
            : base(useCaseTypeDictionary, useCaseServiceTypeDictionary, serviceDllWrapperTypeDictionary, dllWrapperArgsDictionary)
        {
            // Maps a requested use-case type to the business-logic use-case type it wraps; it is
            // stored as given, with no null check, and read only by CreateInstance.
            this.baseMsUseCaseTypeDictionary = baseMsUseCaseTypeDictionary;
        }


        /// <summary>
        /// 格納しているインスタンスを初期化するメソッド
        /// </summary>
        public override void Cleanup()
        {
            // USetup で使うUseCaseのインスタンスの終了処理（マイデータ準備以外）
            foreach (var appUseCase in this.AppUseCaseList.Where(useCase => !(useCase is IUSetupMyPreparationUseCase)))
            {
                (appUseCase as AppUseCaseBase)?.Terminate();
            }

            // USetup で使うUseCaseのインスタンスの終了処理（マイデータ準備）
            (this.AppUseCaseList.FirstOrDefault(useCase => useCase is IUSetupMyPreparationUseCase) as AppUseCaseBase)?.Terminate();

            // Storageが持つインスタンスの終了処理
            StorageFactory.Cleanup();

            // UseCaseに関する情報の初期化
            this.AppUseCaseList.Clear();
        }

        /// <summary>
        /// 指定された型を元にインスタンスを生成し返却する
        /// </summary>
        /// <param name="appUseCaseType">反論理で用いるUseCaseの型</param>
        /// <param name="useCase">引数にとるビジネスロジックで用いるUseCaseのインスタンス</param>
        /// <returns>引数で指定されたUseCaseのインスタンス</returns>
        public override object CreateInstance(Type appUseCaseType, object useCase)
        {
            // A miss means the requested type needs no wrapped business-logic instance.
            if (!this.baseMsUseCaseTypeDictionary.TryGetValue(appUseCaseType, out Type msUseCaseInstanceType))
            {
                // Unlisted types keep the shared factory's behaviour unchanged.
                return base.CreateInstance(appUseCaseType, useCase);
            }

            // The mapped type is built through the base factory with the same caller object, so it
            // is configured by the same base tables as any other use case.
            object msUseCaseInstance = base.CreateInstance(msUseCaseInstanceType, useCase);

            // The requested type needs a public constructor taking the caller object and then the
            // built instance; otherwise Activator throws. Example: if the table maps A to B,
            // CreateInstance(A, u) returns new A(u, base.CreateInstance(B, u)).
            return Activator.CreateInstance(appUseCaseType, useCase, msUseCaseInstance);
        }
    }
}
