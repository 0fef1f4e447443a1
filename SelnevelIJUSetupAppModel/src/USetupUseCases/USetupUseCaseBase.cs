/*
 * Links a USetup use case to a matching MSetup use case. Properties in derived classes read and
 * write the MSetup property with the same name by reflection, keyed by the caller's member name.
 * Change notifications from the MSetup use case are copied into the same-named property here and
 * raised again with this object as sender. Termination ends the MSetup use case before the base
 * use case.
 */
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.AppModel.Base;

namespace Selnevel.IJ.USetup.AppModel.USetupUseCases
{
    /// <summary>
    /// USetupのUSeCaseの基底クラス
    /// </summary>
    public class USetupUseCaseBase : AppUseCaseBase, INotifyPropertyChanged
    {
        /// <summary>
        /// 基準機(MS)のUseCaseタイプ
        /// </summary>
        private readonly System.Type msUseCaseType;

        /// <summary>
        /// 基準機(MS)のUseCase
        /// </summary>
        protected object BaseMsUseCase { get; }
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="useCase">コア層のユースケース</param>
        public USetupUseCaseBase(object useCase) : base(useCase)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="useCase">対応するコアUseCaseインスタンス</param>
        /// <param name="baseMsUseCase">基準MSのUseCaseインスタンス</param>
        public USetupUseCaseBase(object useCase, object baseMsUseCase) : this(useCase)
        {
            // 共通コードのUseCaseで、MSの機能が実装されているので、MSのものを参照するためのコードを入れておく。
            BaseMsUseCase = baseMsUseCase;
            // The type is captured once. It is null without an MSetup use case, which turns the
            // sync getter into a null return and the setter into a no-op.
            msUseCaseType = BaseMsUseCase?.GetType();

            // MSのプロパティ更新: MSのイベント受信して、USのイベントを発火する
            if (BaseMsUseCase is INotifyPropertyChanged msNotify)
            {
                // Forwarding is set up only when the MSetup use case implements
                // INotifyPropertyChanged.
                msNotify.PropertyChanged += BaseMsUseCase_PropertyChanged;
            }
        }

        /// <summary>
        /// 終了処理を行う
        /// </summary>
        public override void Terminate()
        {
            // Routing through the virtual USetupTerminate lets derived classes extend termination.
            USetupTerminate();
        }

        /// <summary>
        /// USetupとしての終了処理を行う
        /// 派生クラスで上書きできるよう仮想メソッドに切り出す。
        /// </summary>
        public virtual void USetupTerminate()
        {
            (BaseMsUseCase as AppUseCaseBase)?.Terminate();
            // The MSetup use case is terminated first, then this one.
            base.Terminate();
        }

        /// <summary>
        /// プロパティの変更通知を行う
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// SyncPropertyの get処理
        /// </summary>
        /// <param name="caller">呼び出したプロパティ名</param>
        /// view ModelからMS相当のusecaseの情報を参照するときに呼ばれます。
        protected object SyncPropertyGet([CallerMemberName] string caller = null)
        {
            // CallerMemberName supplies the calling property's name, for example
            // "TotalProcessCount", which must match a public property on the MSetup type.
            PropertyInfo pInfo = msUseCaseType?.GetProperty(caller);
            return pInfo?.GetValue(BaseMsUseCase);
        }

        /// <summary>
        /// SyncPropertyの set処理
        /// </summary>
        /// <param name="value">セットする値</param>
        /// <param name="caller">呼び出したプロパティ名</param>
        /// MS相当のusecaseを通して、us本体に記録するときに呼ばれます。
        protected void SyncPropertySet(object value, [CallerMemberName] string caller = null)
        {
            PropertyInfo pInfo = msUseCaseType?.GetProperty(caller);
            // Reflection throws when the value's type does not fit the MSetup property.
            pInfo?.SetValue(BaseMsUseCase, value);
        }

        /// <summary>
        /// BaseMsUseCaseのプロパティの変更通知を受け取るイベントハンドラ
        /// </summary>
        /// <param name="sender">発生源</param>
        /// <param name="e">イベント引数</param>
        private void BaseMsUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events raised by any object other than the stored MSetup use case are ignored.
            if (sender.Equals(BaseMsUseCase))
            {
                PropertyInfo pInfo = msUseCaseType?.GetProperty(e.PropertyName);
                object value = pInfo?.GetValue(BaseMsUseCase);
                // The same property name is looked up on the runtime (derived) type. If it has no
                // such property, the event is not raised again.
                PropertyInfo pInfoUs = GetType().GetProperty(e.PropertyName);
                if (pInfoUs == null)
                {
                    return;
                }

                // The setter of the derived property runs, so any logic it contains, such as
                // SyncPropertySet, executes here.
                pInfoUs.SetValue(this, value);
                // The original event arguments are reused, so listeners see the same property name
                // with this object as sender.
                PropertyChanged?.Invoke(this, e);
            }
        }
    }
}
